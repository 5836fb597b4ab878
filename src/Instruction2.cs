/*
 * Represents one IL instruction as an opcode, a Constant operand, an index and a 16-bit flag word.
 */
using System;
using System.Reflection.Metadata;

namespace Interpreter
{
	public class Instruction2
	{
		public ILOpCode Opcode;
		// value for the opcode: int, type
		public Constant Operand;
		public int Index;
		public ushort Flags;

		
		public Instruction2(ILOpCode opcode, Constant value, int index, ushort flags)
		{
			Index = index;
			Flags = flags;
			Opcode = opcode;
			Operand = value;
		}

	}
}
