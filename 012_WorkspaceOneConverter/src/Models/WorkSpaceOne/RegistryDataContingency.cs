/*
 * A data contingency whose criteria check the registry through RegistryCriteria.
 */
namespace WorkspaceOneConverter.Models.WorkSpaceOne
{
	public class RegistryDataContingency : DataContingency
	{
		public RegistryCriteria RegistryCriteria { get; set; }
	}
}
