/*
 * Groups or ungroups theme areas as an undoable command, editing the Theme's groupObjects list and
 * the links between areas, groups and their owners. The constructor sorts the selection by mode,
 * using each area's outermost group from GetTopLevelOwnerGroup. For GROUP it splits the selection
 * into loose areas and distinct outer groups; for UNGROUP it collects the distinct outer groups to
 * dissolve. DoCommand and UndoCommand then switch on CommandType and make mirror-image changes.
 * They use only the lists gathered at construction plus newGroup, which DoCommand sets for GROUP.
 */
namespace ThemeEditor.Commands
{
    using System.Collections.Generic;
    using ThemeDataModel;

    /// <summary>
    /// Defines the <see cref="GroupUngroupCommand" />
    /// </summary>
    internal class GroupUngroupCommand : Utility.Undo.Command
    {
        /// <summary>
        /// Defines the inTheme
        /// </summary>
        private Theme inTheme;

        /// <summary>
        /// Defines the areas
        /// </summary>
        private List<Area> areas;

        /// <summary>
        /// Defines the subGroups
        /// </summary>
        private List<Group> subGroups;

        /// <summary>
        /// Defines the commandType
        /// </summary>
        private GroupCommandType commandType;

        /// <summary>
        /// Defines the groupsToBeRemoved
        /// </summary>
        private List<Group> groupsToBeRemoved;

        /// <summary>
        /// Defines the newGroup
        /// </summary>
        private Group newGroup;

        /// <summary>
        /// Defines the GroupCommandType
        /// </summary>
        public enum GroupCommandType
        {
            /// <summary>
            /// Defines the GROUP
            /// </summary>
            GROUP,

            /// <summary>
            /// Defines the UNGROUP
            /// </summary>
            UNGROUP
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupUngroupCommand"/> class.
        /// </summary>
        /// <param name="areas">Selected area array</param>
        /// <param name="inCommandType">Group or Ungroup</param>
        /// <param name="activeworkArea">active Work area</param>
        /// <param name="thm">theme</param>
        public GroupUngroupCommand(Area[] areas,GroupCommandType inCommandType, WorkAreaControl.WorkArea activeworkArea, Theme thm)
        {
            // All three lists are created up front, so whichever lists a mode leaves unfilled are
            // iterated as empty rather than null. GROUP never fills GroupsToBeRemoved, and UNGROUP
            // never fills Areas or SubGroups.
            this.Areas = new List<Area>();
            this.SubGroups = new List<Group>();
            this.GroupsToBeRemoved = new List<Group>();

            this.InTheme = thm;

            if (inCommandType == GroupCommandType.GROUP)
            {
                foreach (Area area in areas)
                {
                    // An area with no outer group joins Areas; otherwise its outer group joins
                    // SubGroups once. Selecting loose area A plus B and C from group G gives Areas
                    // [A] and SubGroups [G], so G is nested whole inside the new group.
                    Group group = area.GetTopLevelOwnerGroup();
                    if (group == null)
                    {
                        this.Areas.Add(area);
                    }
                    else
                    {
                        if (!this.SubGroups.Contains(group))
                        {
                            this.SubGroups.Add(group);
                        }
                    }
                }
            }
            else if (inCommandType == GroupCommandType.UNGROUP)
            {
                // Only the outermost group of each selected area is dissolved; groups nested
                // inside it are moved into groupObjects by DoCommand rather than removed.
                this.FindGroupsToBeRemoved(areas);
            }

            this.CommandType = inCommandType;
            this.WorkArea = activeworkArea;
        }

        /// <summary>
        /// Gets or sets the inTheme
        /// </summary>
        public Theme InTheme
        {
            get
            {
                return this.inTheme;
            }

            set
            {
                this.inTheme = value;
            }
        }

        /// <summary>
        /// Gets or sets the areas
        /// </summary>
        public List<Area> Areas
        {
            get
            {
                return this.areas;
            }

            set
            {
                this.areas = value;
            }
        }

        /// <summary>
        /// Gets or sets the subGroups
        /// </summary>
        internal List<Group> SubGroups
        {
            get { return this.subGroups; }
            set { this.subGroups = value; }
        }

        /// <summary>
        /// Gets or sets the commandType
        /// </summary>
        internal GroupCommandType CommandType
        {
            get { return this.commandType; }
            set { this.commandType = value; }
        }

        /// <summary>
        /// Gets the WorkArea
        /// </summary>
        public WorkAreaControl.WorkArea WorkArea { get; private set; }

        /// <summary>
        /// Gets or sets the groupsToBeRemoved
        /// </summary>
        internal List<Group> GroupsToBeRemoved
        {
            get
            {
                return this.groupsToBeRemoved;
            }

            set
            {
                this.groupsToBeRemoved = value;
            }
        }

        /// <summary>
        /// The FindGroupsToBeRemoved
        /// </summary>
        /// <param name="areas">be ungrouped area collection</param>
        public void FindGroupsToBeRemoved(Area[] areas)
        {
            // Appends to the existing list and skips groups already present, so several areas of
            // one group yield that group once.
            foreach (Area area in areas)
            {
                Group group = area.GetTopLevelOwnerGroup();
                if (group != null)
                {
                    if (!this.GroupsToBeRemoved.Contains(group))
                    {
                        this.GroupsToBeRemoved.Add(group);
                    }
                }
            }
        }

        /// <summary>
        /// The DoCommand
        /// </summary>
        public override void DoCommand()
        {
            switch (this.CommandType)
            {
                case GroupCommandType.GROUP:
                    {
                        // Add Grouping Options
                        this.newGroup = new Group();
                        // A new Group is built on every DoCommand, so a redo after undo yields a
                        // fresh group object, and newGroup holds the latest one for UndoCommand to
                        // remove.
                        this.newGroup.AddGroupAreas(this.Areas);
                        this.newGroup.AddSubGroups(this.SubGroups);
                        // The absorbed groups leave groupObjects, as they now sit under the new
                        // group, which is added in their place.
                        foreach (Group subGroup in this.SubGroups)
                        {
                            this.InTheme.groupObjects.Remove(subGroup);
                        }

                        this.InTheme.groupObjects.Add(this.newGroup);
                    }

                    break;
                case GroupCommandType.UNGROUP:
                    // Only the links from areas and subgroups to this group are cleared. The
                    // group's own GroupedAreas and SubGroups lists are left as they are, and
                    // UndoCommand reads them to restore the links.
                    foreach (Group group in this.GroupsToBeRemoved)
                    {
                        foreach (Area area in group.GroupedAreas)
                        {
                            area.GroupObject = null;
                        }

                        foreach (Group subGroup in group.SubGroups)
                        {
                            subGroup.GroupOwner = null;
                            this.InTheme.groupObjects.Add(subGroup);
                        }
                    }

                    foreach (Group group in this.groupsToBeRemoved)
                    {
                        this.InTheme.groupObjects.Remove(group);
                    }

                    break;
            }
        }

        /// <summary>
        /// The UndoCommand.
        /// </summary>
        public override void UndoCommand()
        {
            switch (this.CommandType)
            {
                case GroupCommandType.GROUP:
                    {
                        // Returns to the state the constructor found, where Areas had no owner
                        // group and SubGroups had no owner. Both links are cleared, and the
                        // subgroups go back into groupObjects before newGroup leaves it.
                        foreach (Area area in this.Areas)
                        {
                            area.GroupObject = null;
                        }

                        foreach (Group subGroup in this.SubGroups)
                        {
                            subGroup.GroupOwner = null;
                            this.InTheme.groupObjects.Add(subGroup);
                        }

                        this.InTheme.groupObjects.Remove(this.newGroup);
                    }

                    break;
                case GroupCommandType.UNGROUP:
                    {
                        // Relinks each dissolved group's areas and subgroups to it, takes those
                        // subgroups back out of groupObjects, then adds the dissolved groups back.
                        foreach (Group group in this.GroupsToBeRemoved)
                        {
                            foreach (Area area in group.GroupedAreas)
                            {
                                area.GroupObject = group;
                            }

                            foreach (Group subGroup in group.SubGroups)
                            {
                                subGroup.GroupOwner = group;
                                this.InTheme.groupObjects.Remove(subGroup);
                            }
                        }

                        foreach (Group group in this.groupsToBeRemoved)
                        {
                            this.InTheme.groupObjects.Add(group);
                        }
                    }

                    break;
            }
        }
    }
}
