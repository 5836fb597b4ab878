/*
 * Checks the instruction classes against recording proxies. Each instruction must keep its offset
 * and operand and dispatch to its own visitor method, and switch targets must become absolute
 * offsets. Tokens must go to the resolver only when read, and the formatter must write hex and
 * labels. Record builds the proxies, and Recorder's Calls list is what the assertions compare.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Xunit;

namespace Interpreter.Tests;

public class InstructionTests
{
    private static (T Proxy, Recorder Recorder) Record<T>()
    {
        // DispatchProxy.Create returns one object that implements T and derives from Recorder, so
        // the same instance serves as the T and as its call log.
        var proxy = DispatchProxy.Create<T, Recorder>();
        return (proxy, (Recorder)(object)proxy);
    }

    [Fact]
    public void InstructionsKeepOperandsAndVisitTheirKind()
    {
        // Its answers are never asserted here; only the visitor's call names and the raw operands
        // are checked.
        var resolver = Record<IMetadataResolver>().Proxy;
        var (visitor, visits) = Record<IInstructionVisitor>();
        Instruction[] instructions =
        {
            new BranchInstruction(1, OpCodes.Br, -3),
            new SwitchInstruction(2, OpCodes.Switch, new[] { 0 }),
            new InlineIntInstruction(3, OpCodes.Ldc_I4, 100000),
            new InlineInt64Instruction(4, OpCodes.Ldc_I8, 1L << 40),
            new ShortInlineIntInstruction(5, OpCodes.Ldc_I4_S, 200),
            new InlineDoubleInstruction(6, OpCodes.Ldc_R8, 2.5),
            new InlineSingleInstruction(7, OpCodes.Ldc_R4, 1.5f),
            new InlineFieldInstruction(resolver, 8, OpCodes.Ldfld, 0x04000001),
            new InlineMethodInstruction(9, OpCodes.Call, 0x06000001, resolver),
            new InlineTypeInstruction(10, OpCodes.Box, 0x02000001, resolver),
            new InlineSigInstruction(11, OpCodes.Calli, 0x11000001, resolver),
            new InlineTokenInstruction(12, OpCodes.Ldtoken, 0x01000001, resolver),
            new InlineStringInstruction(13, OpCodes.Ldstr, 0x70000001, resolver),
            new InlineVarInstruction(14, OpCodes.Ldloc, 300),
            new ShortInlineVarInstruction(15, OpCodes.Ldloc_S, 7),
        };
        foreach (var instruction in instructions)
        {
            instruction.Accept(visitor);
        }

        Assert.Equal(Enumerable.Range(1, 15), instructions.Select(instruction => instruction.Offset));
        // One visit per instruction, in array order, each to the method for its operand kind.
        Assert.Equal(new[]
        {
            "VisitInlineBrTargetInstruction", "VisitInlineSwitchInstruction", "VisitInlineIInstruction",
            "VisitInlineI8Instruction", "VisitShortInlineIInstruction", "VisitInlineRInstruction",
            "VisitShortInlineRInstruction", "VisitInlineFieldInstruction", "VisitInlineMethodInstruction",
            "VisitInlineTypeInstruction", "VisitInlineSigInstruction", "VisitInlineTokInstruction",
            "VisitInlineStringInstruction", "VisitInlineVarInstruction", "VisitShortInlineVarInstruction",
        }, visits.Calls);
        Assert.Equal(-3, ((BranchInstruction)instructions[0]).Delta);
        Assert.Equal(100000, ((InlineIntInstruction)instructions[2]).Int32);
        Assert.Equal(1L << 40, ((InlineInt64Instruction)instructions[3]).Int64);
        // The operand is kept as the byte 200, above sbyte's 127.
        Assert.Equal(200, ((ShortInlineIntInstruction)instructions[4]).Byte);
        Assert.Equal(2.5, ((InlineDoubleInstruction)instructions[5]).Double);
        Assert.Equal(1.5f, ((InlineSingleInstruction)instructions[6]).Single);
        Assert.Equal(0x70000001, ((InlineStringInstruction)instructions[12]).Token);
        Assert.Equal(300, ((InlineVarInstruction)instructions[13]).Ordinal);
        Assert.Equal(7, ((ShortInlineVarInstruction)instructions[14]).Ordinal);
    }

    [Fact]
    public void SwitchTargetsCountFromTheEndOfTheInstruction()
    {
        var instruction = new SwitchInstruction(10, OpCodes.Switch, new[] { 4, -2, 0 });
        // Targets count from the end of the switch: 1 opcode byte, 4 count bytes and 3 × 4 delta
        // bytes put the end at 10 + 17 = 27, so deltas 4, -2 and 0 give 31, 25 and 27.
        Assert.Equal(new[] { 31, 25, 27 }, instruction.TargetOffsets);
    }

    [Fact]
    public void TokensResolveOnFirstReadAndNullIsAskedAgain()
    {
        var (resolver, recorder) = Record<IMetadataResolver>();
        var method = typeof(string).GetMethod("Concat", new[] { typeof(string), typeof(string) });
        var signature = new byte[] { 0 };
        // Each resolver method answers by name; AsField falls through to null.
        recorder.Answer = name => name switch
        {
            "AsMethod" => method,
            "AsMember" => method,
            "AsType" => typeof(string),
            "AsSignature" => signature,
            "AsString" => "text",
            _ => null,
        };
        var call = new InlineMethodInstruction(0, OpCodes.Call, method.MetadataToken, resolver);
        var token = new InlineTokenInstruction(0, OpCodes.Ldtoken, method.MetadataToken, resolver);
        var type = new InlineTypeInstruction(0, OpCodes.Box, 0x02000001, resolver);
        var sig = new InlineSigInstruction(0, OpCodes.Calli, 0x11000001, resolver);
        var text = new InlineStringInstruction(0, OpCodes.Ldstr, 0x70000001, resolver);
        var field = new InlineFieldInstruction(resolver, 0, OpCodes.Ldfld, 0x04000001);
        // Reading twice tells cached operands apart from ones that are asked for again.
        for (int read = 0; read < 2; read++)
        {
            Assert.Same(method, call.Method);
            Assert.Same(method, token.Member);
            Assert.Equal(typeof(string), type.Type);
            Assert.Same(signature, sig.Signature);
            Assert.Equal("text", text.String);
            Assert.Null(field.Field);
        }

        // Seven calls in all: each non-null operand is resolved once over both reads, while the
        // null field is asked for on each read, because null is not kept.
        Assert.Equal(new[] { "AsMethod", "AsMember", "AsType", "AsSignature", "AsString", "AsField", "AsField" },
            recorder.Calls);
    }

    [Fact]
    public void FormatterWritesHexAndLabels()
    {
        var formatter = InstructionFormatter.Default;
        // Int16ToHex pads to four uppercase hex digits, while Label uses lowercase.
        Assert.Equal("001F", formatter.Int16ToHex(0x1F));
        Assert.Equal("IL_001f", formatter.Label(0x1f));
        Assert.Equal("(IL_0001, IL_0020)", formatter.MultipleLabels(new[] { 1, 0x20 }));
        // An empty target list still gets its parentheses.
        Assert.Equal("()", formatter.MultipleLabels(new int[0]));
    }
}
