using System;
using System.Drawing;

namespace RevisionAnalyser.Projects
{
	/// <summary>
	/// Describes one available project type. ClassType must derive from Project and have a public
	/// parameterless constructor, or GetProjectInstance will fail.
	/// </summary>
	public class ProjectType
	{
		protected Type _classType;
		public Type ClassType { get { return _classType; } }

		protected String _name;
		public String Name { get { return _name; } }

		protected String _description;
		public String Description { get { return _description; } }

		protected String _copyright;
		public String Copyright { get { return _copyright; } }

		protected String _version;
		public String Version { get { return _version; } }

		protected Image _icon;
		public Image Icon { get { return _icon; } }

		public Project GetProjectInstance()
		{
			return (Project)Activator.CreateInstance(ClassType);
		}
	};
}
