/*
 * Keeps a handler kind plus handler and filter offsets, set only through the constructor.
 */
namespace Interpreter
{
	public class ExceptionHandler
	{
		public ExceptionHandler(int type, int handler, int filter)
		{
			handlerType = type;
			handlerOffset = handler;
			filterOffset = filter;
		}
		
		private int handlerOffset;
		private int handlerType;
		private int filterOffset;
	}
}
