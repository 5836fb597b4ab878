/*
 * Maps integer keys to Constant values, starting empty with a zero counter.
 */
using System.Collections.Generic;

namespace Interpreter
{
	public class LabelMap
	{
		public Dictionary<int, Constant> Labels;
		private int labelCount;

		public LabelMap()
		{
			labelCount = 0;
			Labels = new Dictionary<int, Constant>();
		}
	}
}
