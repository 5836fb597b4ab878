/*
 * Wraps another exception, keeping it only in a private field.
 */
using System;

namespace Interpreter
{
	internal class InterpreterException : Exception
	{
		private Exception wrapped;

		public InterpreterException(Exception e)
		{
			wrapped = e;
		}
	}
}
