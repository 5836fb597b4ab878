using System.Collections.Generic;

namespace Interpreter
{
	public class EvalStack
	{
		/// <summary>
		/// Reads Items.Count, so Items must be assigned before Count is read.
		/// </summary>
		public int Count
		{
			get
			{
				while (true)
				{
					Stack<Constant> rd = Items;

					while (true)
					{
						while (true)
						{
							int count = rd.Count;
							while (true)
							{
								return count;
							}
						}
					}
				}
			}
		}

		public Stack<Constant> Items;
	}
}
