/*
 * Holds one exception report as four public strings (class name, method name, message and stack
 * trace), set directly or through either constructor.
 */
namespace RUISDK_5_5_2
{
	public struct RUIExceptionEvent
	{
		public string className;
		public string methodName;
		public string exceptionMessage;
		public string stackTrace;

		public RUIExceptionEvent(string className, string methodName, string exceptionMessage, string stackTrace) {
			this.className = className;
			this.methodName = methodName;
			this.exceptionMessage = exceptionMessage;
			this.stackTrace = stackTrace;
		}

		/// <summary>
		/// Copies each field from another instance, so the string references are shared rather than
		/// duplicated.
		/// </summary>
		public RUIExceptionEvent(RUIExceptionEvent o)
		{
			this.className = o.className;
			this.methodName = o.methodName;
			this.exceptionMessage = o.exceptionMessage;
			this.stackTrace = o.stackTrace;
		}
	}
}
