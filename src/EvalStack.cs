/*
 * Wraps a stack of Constant values; Count reads its size.
 */
using System.Collections.Generic;

namespace Interpreter
{
	public class EvalStack
	{
		public int Count
		{
			get
			{
				return Items.Count;
			}
		}

		public Stack<Constant> Items;
	}
}
