namespace Welrotec.PatchPublisher.Core
{
    /// <summary>
    /// Wraps a result and an error. IsSuccess looks only at whether Data is non-null, not at Error.
    /// </summary>
    public class Response<T>
    {
        public T Data { get; set; }

        public Error Error { get; set; }

        public bool IsSuccess => this.Data != null;

        public Response()
        {
        }

        public Response(T data)
        {
            this.Data = data;
        }
    }
}
