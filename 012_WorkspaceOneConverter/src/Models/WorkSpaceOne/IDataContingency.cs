namespace WorkspaceOneConverter.Models.WorkSpaceOne
{
	/// <summary>
	/// Marker for the entries of the install and install-complete criteria lists (app, file or
	/// registry contingencies); each is serialized by its own shape.
	/// </summary>
	public interface IDataContingency
	{
	}
}
