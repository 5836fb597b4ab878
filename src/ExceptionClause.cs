/*
 * Holds the bounds of one try range and its handler range, plus a clause kind and class token, all
 * set once.
 */
namespace Interpreter
{
	public class ExceptionClause
	{
		public int TryStartIndex;
		public int TryEndIndex;
		public int HandlerStartIndex;
		public int HandlerEndIndex;
		public int ClauseType;
		public int ClassToken;

		public ExceptionClause(int try_start_index, int try_end_index, int handler_start_index, int handler_end_index, int type, int data)
		{
			TryStartIndex = try_start_index;
			TryEndIndex = try_end_index;
			HandlerStartIndex = handler_start_index;
			HandlerEndIndex = handler_end_index;
			ClauseType = type;
			// The constructor's data argument becomes the class token.
			ClassToken = data;
		}
	}
}
