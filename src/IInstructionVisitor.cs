/*
 * Double dispatch for instructions. Going by the instruction tests, each instruction class calls
 * one of these methods from Accept, named after the CIL operand kind it carries. A visitor can
 * therefore handle each operand shape without type tests.
 */
namespace Interpreter;

public interface IInstructionVisitor
{
    void VisitInlineBrTargetInstruction(BranchInstruction instruction);

    void VisitInlineSwitchInstruction(SwitchInstruction instruction);

    void VisitInlineIInstruction(InlineIntInstruction instruction);

    void VisitInlineI8Instruction(InlineInt64Instruction instruction);

    void VisitShortInlineIInstruction(ShortInlineIntInstruction instruction);

    void VisitInlineRInstruction(InlineDoubleInstruction instruction);

    /// <summary>
    /// The float operand of ldc.r4 arrives as an InlineSingleInstruction under the ShortInlineR
    /// name.
    /// </summary>
    void VisitShortInlineRInstruction(InlineSingleInstruction instruction);

    void VisitInlineFieldInstruction(InlineFieldInstruction instruction);

    void VisitInlineMethodInstruction(InlineMethodInstruction instruction);

    void VisitInlineTypeInstruction(InlineTypeInstruction instruction);

    void VisitInlineSigInstruction(InlineSigInstruction instruction);

    void VisitInlineTokInstruction(InlineTokenInstruction instruction);

    void VisitInlineStringInstruction(InlineStringInstruction instruction);

    void VisitInlineVarInstruction(InlineVarInstruction instruction);

    void VisitShortInlineVarInstruction(ShortInlineVarInstruction instruction);
}
