/*
 * Wraps a single reference-type payload in a settable Data property.
 */
namespace Welrotec.PatchPublisher.Plugin.Core
{
	public class PublishResult<T> where T : class
	{
		public T Data { get; set; }

		public PublishResult(T data)
		{
			Data = data;
		}
	}
}
