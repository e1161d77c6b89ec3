/*
 * Holds the NameCheck step, which is serialized under its C# property name, NameCheck.
 */
namespace WorkspaceOneConverter.Models.WorkFlows
{
	public class Steps
	{
		public Steps()
		{
			NameCheck = new NameCheck();
		}

		public NameCheck NameCheck { get; set; }
	}
}
