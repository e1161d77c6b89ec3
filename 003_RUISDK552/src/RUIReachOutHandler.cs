/*
 * Subclasses must implement Handle, Close and GetReadyForNext, while the base constructor and
 * finalizer do nothing.
 */
namespace RUISDK_5_5_2
{
	public abstract class RUIReachOutHandler
	{
		public abstract void Handle(string width, string height, int position, string message);
		public abstract void Close();
		public abstract int GetReadyForNext();
		public RUIReachOutHandler() {}
		~RUIReachOutHandler() {}
	};
};
