namespace IntuneMacPlugin.Authentication
{
    /// <summary>Outcome of a sign-in: the bearer token, or the error code and message (token null).</summary>
    public class AuthResponse : Response
    {
        public string AuthToken { get; set; }
    }
}
