using Welrotec.PatchPublisher.Core.Extensions;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model
{
	public class AuthCredentials
	{
		/// <summary>
		/// Fixed passphrase compiled into the assembly. The JSON stores only the Encryptor output.
		/// </summary>
		private const string PassPhrase = "<CONFIG_MANAGER_PASSPHRASE>";

		/// <summary>
		/// Gets or sets the username.
		/// </summary>
		/// <value>
		/// The username.
		/// </value>
		[JsonProperty("user")]
		public string Username { get; set; }

		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		/// <value>
		/// The password.
		/// </value>
		[JsonProperty("password")]
		public string PasswordEncrypted { get; private set; }

		/// <summary>
		/// Every get decrypts and every set re-encrypts, and only PasswordEncrypted is serialized.
		/// </summary>
		[JsonIgnore]
		public string Password 
		{ 
			get
			{
				return Encryptor.Decrypt(this.PasswordEncrypted, PassPhrase);
			}
			set
			{
				this.PasswordEncrypted = Encryptor.Encrypt(value, PassPhrase);
			}
		}
	}
}
