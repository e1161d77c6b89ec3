/*
 * A list of supported models, each with an id and a name; the list starts empty, and
 * WorkSpaceOneHelper adds the desktop entry.
 */
using System.Collections.Generic;

namespace WorkspaceOneConverter.Models.WorkSpaceOne
{
	public class SupportedModel
	{
		public SupportedModel()
		{
			Model = new List<Model>();
		}
		public List<Model> Model { get; set; }
	}

	public class Model
	{
		public int ModelId { get; set; }
		public string ModelName { get; set; }
	}
}
