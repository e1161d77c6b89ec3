/*
 * Pairs a name string with a value string, built from both or copied from another pair.
 */
namespace RUISDK_5_5_2
{
	public struct RUINameValuePair
	{
		public string name;
		public string value;

		public RUINameValuePair(string name, string value) {
			this.name = name;
			this.value = value;
		}

		public RUINameValuePair(RUINameValuePair o)
		{
			this.name = o.name;
			this.value = o.value;
		}
	}
}
