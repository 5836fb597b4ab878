/*
 * Models decoded IL instructions as one object per instruction, holding its byte offset, its
 * opcode and one subclass per operand kind with the raw operand. Callers process instructions
 * through Accept, which routes each subclass to its own visitor method. Operands that are metadata
 * tokens are stored as integers. An IMetadataResolver turns them into reflection objects, strings
 * or signature bytes only when the matching property is first read. InstructionFormatter adds text
 * forms for hex numbers and label lists on top of its base formatter.
 */
using System;
using System.Linq;
using System.Text;

namespace Interpreter
{
    /// <summary>
    /// Both methods are virtual, so a subclass can change the text either one produces while
    /// keeping the rest of the base formatting.
    /// </summary>
    public class InstructionFormatter : InstructionFormatterBase
    {
        /// <summary>
        /// Shared instance for callers that need no custom formatting; the field is not readonly,
        /// so assigning it changes what every later reader of Default gets.
        /// </summary>
        public static InstructionFormatter Default = new InstructionFormatter();

        /// <summary>
        /// Format "X4" pads to at least four uppercase digits but never truncates: 0x1F gives 001F,
        /// 0x12345 gives 12345, and a negative int gives all eight digits, e.g. -1 gives FFFFFFFF.
        /// </summary>
        public virtual string Int16ToHex(int int16)
        {
            //a 16-bit value as 4 hex digits, e.g., ABCD and zero filled if necessary
            return int16.ToString("X4");
        }

        /// <summary>
        /// Labels are wrapped in parentheses and separated by commas. An empty array gives "()".
        /// </summary>
        public virtual string MultipleLabels(int[] offsets)
        {
            StringBuilder builder = new StringBuilder();

            // A null array throws NullReferenceException here, before anything is written.
            int length = offsets.Length;
            builder.AppendFormat("(");
            for (int i = 0; i < length; i++)
            {
                // The separator goes before every element except the first, so the list never ends
                // with a trailing comma.
                if (i != 0)
                    builder.AppendFormat(", ");
                // Each offset is turned into text by the inherited Label method; for offsets {3,
                // 10} the result is "(" + Label(3) + ", " + Label(10) + ")".
                builder.Append(Label(offsets[i]));
            }
            builder.AppendFormat(")");

            return builder.ToString();
        }
    }

    public abstract partial class Instruction
    {
        /// <summary>
        /// Byte offset of the instruction's first byte within the method body; derived classes read
        /// it directly, as SwitchInstruction does when computing its targets.
        /// </summary>
        protected int instructionOffset;
        protected System.Reflection.Emit.OpCode OpCode;

        /// <summary>
        /// Every subclass passes its offset and opcode through here, so both are set before any
        /// operand field is assigned.
        /// </summary>
        protected Instruction(int offset, System.Reflection.Emit.OpCode opCode)
        {
            instructionOffset = offset;
            OpCode = opCode;
        }

        public int Offset
        {
            get
            {
                return instructionOffset;
            }
        }

        /// <summary>
        /// Double dispatch: each subclass calls the one visitor method for its operand kind, so a
        /// visitor handles instructions without type checks.
        /// </summary>
        public abstract void Accept(IInstructionVisitor vistor);
    }

    public partial class BranchInstruction : Instruction
    {
        /// <summary>
        /// Raw branch displacement as read from the operand; no target offset is computed from it
        /// here.
        /// </summary>
        private int _delta;

        public BranchInstruction(int offset, System.Reflection.Emit.OpCode opCode, int delta) : base(offset, opCode)
        {
            _delta = delta;
        }

        public int Delta { get { return _delta; } }

        public override void Accept(IInstructionVisitor vistor)
        {
            vistor.VisitInlineBrTargetInstruction(this);
        }
    }

    public class SwitchInstruction : Instruction
    {
        /// <summary>
        /// Per-case displacements, measured from the end of the whole switch instruction rather
        /// than from its start.
        /// </summary>
        int[] _deltas;
        /// <summary>
        /// Absolute target offsets, null until TargetOffsets is first read.
        /// </summary>
        int[] _targetOffsets;

        public SwitchInstruction(int offset, System.Reflection.Emit.OpCode opCode, int[] deltas) : base(offset, opCode)
        {
            _deltas = deltas;
        }

        public int[] TargetOffsets
        {
            get
            {
                // After the first read the same cached array is returned, so any change a caller
                // makes to it is seen by every later caller.
                if (_targetOffsets != null)
                    return _targetOffsets;

                int count = _deltas.Length;
                // Size of the switch instruction in bytes: one opcode byte, a four-byte case count
                // and four bytes per case, so three cases give 5 + 12 = 17.
                int cbSwitch = 5 + 4 * count;
                _targetOffsets = new int[count];
                for (int i = 0; i < count; i++)
                {
                    // At offset 10 with deltas {0, 4, -20} and cbSwitch 17, the targets are 27, 31
                    // and 7.
                    _targetOffsets[i] = instructionOffset + _deltas[i] + cbSwitch;
                }
                return _targetOffsets;
            }
        }

        public override void Accept(IInstructionVisitor vistor)
        {
            vistor.VisitInlineSwitchInstruction(this);
        }
    }

    public class InlineIntInstruction : Instruction
    {
        int _arg;

        public InlineIntInstruction(int offset, System.Reflection.Emit.OpCode opCode, int value) : base(offset, opCode)
        {
            _arg = value;
        }

        public int Int32
        {
            get { return _arg; }
        }

        public override void Accept(IInstructionVisitor vistor)
        {
            vistor.VisitInlineIInstruction(this);
        }
    }

    public partial class InlineInt64Instruction : Instruction
    {
        long _arg;

        public InlineInt64Instruction(int offset, System.Reflection.Emit.OpCode opCode, long value) : base(offset, opCode)
        {
            _arg = value;
        }

        public long Int64
        {
            get { return _arg; }
        }

        public override void Accept(IInstructionVisitor vistor)
        {
            vistor.VisitInlineI8Instruction(this);
        }
    }

    public class ShortInlineIntInstruction : Instruction
    {
        /// <summary>
        /// Stored as an unsigned byte, so the operand always reads as 0 to 255.
        /// </summary>
        byte _num;

        public ShortInlineIntInstruction(int offset, System.Reflection.Emit.OpCode opCode, byte value) : base(offset, opCode)
        {
            _num = value;
        }

        public byte Byte
        {
            get { return _num; }
        }

        public override void Accept(IInstructionVisitor vistor)
        {
            vistor.VisitShortInlineIInstruction(this);
        }
    }

    public class InlineDoubleInstruction : Instruction
    {
        double _value;

        public InlineDoubleInstruction(int offset, System.Reflection.Emit.OpCode opCode, double value) : base(offset, opCode)
        {
            _value = value;
        }

        public double Double
        {
            get { return _value; }
        }

        public override void Accept(IInstructionVisitor vistor)
        {
            vistor.VisitInlineRInstruction(this);
        }
    }

    public partial class InlineSingleInstruction : Instruction
    {
        float _value;

        public InlineSingleInstruction(int offset, System.Reflection.Emit.OpCode opCode, float value) : base(offset, opCode)
        {
            _value = value;
        }

        public float Single
        {
            get { return _value; }
        }

        public override void Accept(IInstructionVisitor vistor)
        {
            vistor.VisitShortInlineRInstruction(this);
        }
    }

    public class InlineFieldInstruction : Instruction
    {
        /// <summary>
        /// Kept for the instruction's lifetime so that Field can turn _token into a FieldInfo when
        /// it is read.
        /// </summary>
        private IMetadataResolver _resolver;
        private int _token;
        private System.Reflection.FieldInfo _field;

        /// <summary>
        /// Unlike the other token-based instructions, this constructor takes the resolver as its
        /// first parameter instead of its last.
        /// </summary>
        public InlineFieldInstruction(IMetadataResolver resolver, int offset, System.Reflection.Emit.OpCode opCode, int token) : base(offset, opCode)
        {
            _resolver = resolver;
            _token = token;
        }

        public System.Reflection.FieldInfo Field
        {
            get
            {
                // Resolved on first access and cached; a null result is asked for again.
                if (_field == null)
                    _field = _resolver.AsField(_token);
                return _field;
            }
        }

        public int Token
        {
            get { return _token; }
        }

        public override void Accept(IInstructionVisitor vistor)
        {
            vistor.VisitInlineFieldInstruction(this);
        }
    }

    public class InlineMethodInstruction : Instruction
    {
        private IMetadataResolver _resolver;
        private int _token;
        private System.Reflection.MethodBase _method;

        public InlineMethodInstruction(int offset, System.Reflection.Emit.OpCode opCode, int token, IMetadataResolver resolver) : base(offset, opCode)
        {
            _resolver = resolver;
            _token = token;
        }

        public System.Reflection.MethodBase Method
        {
            get
            {
                // Same lazy rule as Field: the resolver is called only on first read, and is asked
                // again on later reads while it keeps returning null.
                if (_method == null)
                    _method = _resolver.AsMethod(_token);

                return _method;
            }
        }

        /// <summary>
        /// Raw metadata token, readable without calling the resolver.
        /// </summary>
        public int Token
        {
            get { return _token; }
        }

        public override void Accept(IInstructionVisitor vistor)
        {
            vistor.VisitInlineMethodInstruction(this);
        }
    }

    public partial class InlineTypeInstruction : Instruction
    {
        private IMetadataResolver _resolver;
        private int _token;
        private Type _type;

        public InlineTypeInstruction(int offset, System.Reflection.Emit.OpCode opCode, int token, IMetadataResolver resolver) : base(offset, opCode)
        {
            _resolver = resolver;
            _token = token;
        }

        public Type Type
        {
            get
            {
                // Resolved on first access and cached; a null result is asked for again.
                if (_type == null)
                    _type = _resolver.AsType(_token);
                return _type;
            }
        }

        public int Token
        {
            get { return _token; }
        }

        public override void Accept(IInstructionVisitor vistor)
        {
            vistor.VisitInlineTypeInstruction(this);
        }
    }

    public class InlineSigInstruction : Instruction
    {
        private IMetadataResolver _resolver;
        private int _token;
        /// <summary>
        /// Signature blob for the token; the cached array itself is handed out on each read.
        /// </summary>
        private byte[] _signature;

        public InlineSigInstruction(int offset, System.Reflection.Emit.OpCode opCode, int token, IMetadataResolver resolver) : base(offset, opCode)
        {
            _resolver = resolver;
            _token = token;
        }

        public byte[] Signature
        {
            get
            {
                // Resolved on first access and cached; a null result is asked for again.
                if (_signature == null)
                    _signature = _resolver.AsSignature(_token);
                return _signature;
            }
        }

        public int Token
        {
            get { return _token; }
        }

        public override void Accept(IInstructionVisitor vistor)
        {
            vistor.VisitInlineSigInstruction(this);
        }
    }

    public class InlineTokenInstruction : Instruction
    {
        private IMetadataResolver _resolver;
        private int _token;
        private System.Reflection.MemberInfo _member;

        public InlineTokenInstruction(int offset, System.Reflection.Emit.OpCode opCode, int token, IMetadataResolver resolver) : base(offset, opCode)
        {
            _resolver = resolver;
            _token = token;
        }

        public System.Reflection.MemberInfo Member
        {
            get
            {
                // Resolves through the Token property, which returns the same _token; a null
                // answer is not cached.
                if (_member == null)
                    _member = _resolver.AsMember(Token);
                return _member;
            }
        }

        public int Token
        {
            get { return _token; }
        }

        public override void Accept(IInstructionVisitor vistor)
        {
            vistor.VisitInlineTokInstruction(this);
        }
    }

    public partial class InlineStringInstruction : Instruction
    {
        private IMetadataResolver _resolver;
        private int _token;
        private string _value;

        public InlineStringInstruction(int offset, System.Reflection.Emit.OpCode opCode, int token, IMetadataResolver resolver) : base(offset, opCode)
        {
            _resolver = resolver;
            _token = token;
        }

        public string String
        {
            get
            {
                // Resolved on first access and cached; a null result is asked for again.
                if (_value == null)
                    _value = _resolver.AsString(_token);
                return _value;
            }
        }

        public int Token
        {
            get { return _token; }
        }

        public override void Accept(IInstructionVisitor vistor)
        {
            vistor.VisitInlineStringInstruction(this);
        }
    }

    public partial class InlineVarInstruction : Instruction
    {
        private ushort _ordinal;

        public InlineVarInstruction(int offset, System.Reflection.Emit.OpCode opCode, ushort ordinal) : base(offset, opCode)
        {
            _ordinal = ordinal;
        }

        /// <summary>
        /// Widened from the ushort field, so Ordinal is always 0 to 65535.
        /// </summary>
        public int Ordinal
        {
            get { return _ordinal; }
        }

        public override void Accept(IInstructionVisitor vistor)
        {
            vistor.VisitInlineVarInstruction(this);
        }
    }

    public class ShortInlineVarInstruction : Instruction
    {
        private byte _ordinal;

        public ShortInlineVarInstruction(int offset, System.Reflection.Emit.OpCode opCode, byte ordinal) : base(offset, opCode)
        {
            _ordinal = ordinal;
        }

        /// <summary>
        /// Widened from the byte field, so Ordinal is always 0 to 255.
        /// </summary>
        public int Ordinal
        {
            get { return _ordinal; }
        }

        public override void Accept(IInstructionVisitor vistor)
        {
            vistor.VisitShortInlineVarInstruction(this);
        }
    }
}
