using System.Collections.Generic;
using System.Xml.Serialization;

namespace ThemeDataModel
{
    /// <summary>
    /// Areas and subgroups that are selected and moved together. The theme XML refers to the
    /// areas by their Order; ThemeEditor.HandleDataHelper links them again after loading.
    /// </summary>
    public class Group
    {
        private readonly List<Area> groupedAreas = new List<Area>();
        private int[] loadedOrders = new int[0];

        /// <summary>
        /// The group that owns this one, or null for a top-level group.
        /// </summary>
        [XmlIgnore]
        public Group GroupOwner { get; set; }

        [XmlIgnore]
        public List<Area> GroupedAreas
        {
            get { return groupedAreas; }
        }

        /// <summary>
        /// The Order of each grouped area; until the areas are linked, the Orders read from the XML.
        /// </summary>
        [XmlAttribute]
        public int[] AreaOrders
        {
            get { return groupedAreas.Count == 0 ? loadedOrders : groupedAreas.ConvertAll(a => a.Order).ToArray(); }
            set { loadedOrders = value; }
        }

        [XmlArrayItem("Group")]
        public List<Group> SubGroups = new List<Group>();

        /// <summary>
        /// Adds the areas to this group and makes it their owner.
        /// </summary>
        public void AddGroupAreas(List<Area> areas)
        {
            foreach (Area area in areas)
            {
                area.GroupObject = this;
                groupedAreas.Add(area);
            }
        }

        /// <summary>
        /// Adds the groups as subgroups and makes this group their owner.
        /// </summary>
        public void AddSubGroups(List<Group> groups)
        {
            foreach (Group group in groups)
            {
                group.GroupOwner = this;
                SubGroups.Add(group);
            }
        }

        /// <summary>
        /// Gets the areas of this group and of all its subgroups.
        /// </summary>
        public List<Area> getAllAreasOfGroupIncludingSubGroups()
        {
            List<Area> areas = new List<Area>(groupedAreas);
            foreach (Group group in SubGroups)
            {
                areas.AddRange(group.getAllAreasOfGroupIncludingSubGroups());
            }
            return areas;
        }
    }
}
