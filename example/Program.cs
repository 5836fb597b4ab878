/*
 * Runs the Interpreter library end to end and prints what it finds. It covers typed constants with
 * their widening and their unchecked and checked conversions, and variables that write into array
 * elements and into fields of struct elements. It also builds instructions whose tokens are
 * resolved through a Module and printed by a visitor, and walks zero-terminated records over
 * pinned bytes. ModuleResolver and Printer, below the top-level statements, are that resolver and
 * visitor.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using Interpreter;

// Values and their conversions.
Constant[] values = { new SByteValue(-1), new UInt32Value(uint.MaxValue), new BoxedValue(2.7, typeof(double)) };
foreach (var value in values)
{
    // The value tests expect ToStack of UInt32Value(uint.MaxValue) to give -1, the same 32 bits
    // read as signed.
    Console.WriteLine($"{value.GetType().Name} {value.Value()}: stack {value.ToStack().Value()}, uint {value.ToUInt32()}");
}

try
{
    // 300 is above byte's 255, so Convert.ChangeType throws OverflowException; with un false the
    // value is taken as is, not through ToUnsigned.
    new UInt64Value(300).Conv_ovf(typeof(byte), false);
}
catch (OverflowException e)
{
    Console.WriteLine($"Conv_ovf 300 to byte: {e.Message}");
}

// A byte[] element, and a field of a struct element.
var bytes = new byte[2];
// The int 5 is narrowed to the byte element type; the value tests expect 300 to throw
// OverflowException here.
new ArrayElementVariable(bytes, 1).SetValue(5);
Console.WriteLine($"bytes: {string.Join(", ", bytes)}");
var pairs = new (int, int)[1];
// The field write goes through the array element, so pairs[0] itself becomes (3, 0) rather than a
// copy of it.
new FieldVariable(typeof((int, int)).GetField("Item1"), new ArrayElementVariable(pairs, 0)).SetValue(3);
Console.WriteLine($"pairs[0]: {pairs[0]}");

// Instructions for the tokens of a real method, resolved through its module.
var resolver = new ModuleResolver(typeof(string).Module);
// A MetadataToken only has meaning within its defining module, so the resolver is built on
// string's module, which declares both Empty and Concat.
var concat = typeof(string).GetMethod("Concat", new[] { typeof(string), typeof(string) });
// Offsets step by 5 because each opcode here is one byte followed by a four-byte token. The switch
// at 15 adds a four-byte count and two four-byte deltas, so it ends at 28, and its targets print
// as (IL_001c, IL_0020).
Instruction[] instructions =
{
    new InlineFieldInstruction(resolver, 0, OpCodes.Ldsfld, typeof(string).GetField("Empty").MetadataToken),
    new InlineMethodInstruction(5, OpCodes.Call, concat.MetadataToken, resolver),
    new InlineTypeInstruction(10, OpCodes.Box, typeof(string).MetadataToken, resolver),
    new SwitchInstruction(15, OpCodes.Switch, new[] { 0, 4 }),
};
var printer = new Printer();
foreach (var instruction in instructions)
{
    instruction.Accept(printer);
}

// Zero-terminated names laid end to end.
unsafe
{
    fixed (byte* names = Encoding.ASCII.GetBytes("ldarg\0call\0ret\0"))
    {
        // Going by the memory tests, each record starts right after the previous one's zero byte,
        // so this prints 6, 11 and 15.
        foreach (var record in new MemoryRecordList(names, 0, 3))
        {
            Console.WriteLine($"record ends {record.tz() - names} bytes in");
        }
    }
}

/// <summary>
/// Each method hands the token to the matching Module.Resolve call, which throws if the token is
/// outside the module's scope or names another kind of entry.
/// </summary>
class ModuleResolver(Module module) : IMetadataResolver
{
    public MethodBase AsMethod(int token)
    {
        return module.ResolveMethod(token);
    }

    public FieldInfo AsField(int token)
    {
        return module.ResolveField(token);
    }

    public Type AsType(int token)
    {
        return module.ResolveType(token);
    }

    public byte[] AsSignature(int token)
    {
        return module.ResolveSignature(token);
    }

    public string AsString(int token)
    {
        return module.ResolveString(token);
    }

    public MemberInfo AsMember(int token)
    {
        return module.ResolveMember(token);
    }
}

class Printer : IInstructionVisitor
{
    private static void Print(Instruction instruction, object operand)
    {
        // Offset 10 prints as IL_000a.
        Console.WriteLine($"{InstructionFormatter.Default.Label(instruction.Offset)}: {operand}");
    }

    public void VisitInlineBrTargetInstruction(BranchInstruction instruction)
    {
        // Delta is printed as stored, relative to the branch, while switch targets below are
        // already absolute.
        Print(instruction, instruction.Delta);
    }

    public void VisitInlineSwitchInstruction(SwitchInstruction instruction)
    {
        Print(instruction, InstructionFormatter.Default.MultipleLabels(instruction.TargetOffsets));
    }

    public void VisitInlineIInstruction(InlineIntInstruction instruction)
    {
        Print(instruction, instruction.Int32);
    }

    public void VisitInlineI8Instruction(InlineInt64Instruction instruction)
    {
        Print(instruction, instruction.Int64);
    }

    public void VisitShortInlineIInstruction(ShortInlineIntInstruction instruction)
    {
        Print(instruction, instruction.Byte);
    }

    public void VisitInlineRInstruction(InlineDoubleInstruction instruction)
    {
        Print(instruction, instruction.Double);
    }

    public void VisitShortInlineRInstruction(InlineSingleInstruction instruction)
    {
        Print(instruction, instruction.Single);
    }

    public void VisitInlineFieldInstruction(InlineFieldInstruction instruction)
    {
        Print(instruction, $"{instruction.Field.DeclaringType}.{instruction.Field.Name}");
    }

    public void VisitInlineMethodInstruction(InlineMethodInstruction instruction)
    {
        Print(instruction, $"{instruction.Method.DeclaringType}::{instruction.Method}");
    }

    public void VisitInlineTypeInstruction(InlineTypeInstruction instruction)
    {
        Print(instruction, instruction.Type);
    }

    public void VisitInlineSigInstruction(InlineSigInstruction instruction)
    {
        Print(instruction, BitConverter.ToString(instruction.Signature));
    }

    public void VisitInlineTokInstruction(InlineTokenInstruction instruction)
    {
        Print(instruction, instruction.Member);
    }

    public void VisitInlineStringInstruction(InlineStringInstruction instruction)
    {
        Print(instruction, instruction.String);
    }

    public void VisitInlineVarInstruction(InlineVarInstruction instruction)
    {
        Print(instruction, instruction.Ordinal);
    }

    public void VisitShortInlineVarInstruction(ShortInlineVarInstruction instruction)
    {
        Print(instruction, instruction.Ordinal);
    }
}
