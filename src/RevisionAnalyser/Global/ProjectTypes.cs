using System;
using System.Collections.Generic;
using RevisionAnalyser.Projects;

namespace RevisionAnalyser.Global
{
    /// <summary>
    /// The project types loaded from the plug-ins, by the name LoadPlugins gave them.
    /// </summary>
    public class ProjectTypes
    {
        private static readonly ProjectTypes _instance = new ProjectTypes();
        public static ProjectTypes Instance { get { return _instance; } }

        private readonly SortedDictionary<string, ProjectType> _types = new SortedDictionary<string, ProjectType>();

        private ProjectTypes()
        {
        }

        /// <summary>
        /// Makes an instance of the given ProjectType subclass; throws when it is null or not a
        /// ProjectType.
        /// </summary>
        public void AddProjectType(string name, Type type)
        {
            _types[name] = (ProjectType)Activator.CreateInstance(type);
        }

        public ProjectType GetProjectType(string name)
        {
            ProjectType type;
            _types.TryGetValue(name, out type);
            return type;
        }

        public IDictionary<string, ProjectType> GetProjectTypes()
        {
            return _types;
        }
    }
}
