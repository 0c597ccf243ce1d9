using System.Collections.Generic;
using System.Linq;
using ThemeDataModel;

namespace ThemeEditor
{
    /// <summary>
    /// Completes a MasterTheme just read from XML with what the XML does not hold.
    /// </summary>
    public class HandleDataHelper
    {
        private MasterTheme masterTheme;

        public HandleDataHelper(MasterTheme masterTheme)
        {
            this.masterTheme = masterTheme;
        }

        /// <summary>
        /// Numbers the pages, links each group to its areas and subgroups by Order, fills
        /// orderedAreas (by Order when the page defines the order), and numbers the independent
        /// viewports.
        /// </summary>
        public void updateOnload()
        {
            for (int i = 0; i < masterTheme.themes.Count; ++i)
            {
                Theme theme = masterTheme.themes[i];
                theme.TabIndex = i;
                List<Area> areas = PageAreas(theme);
                foreach (Group group in theme.groupObjects)
                {
                    Link(group, null, areas);
                }
                // Without a defined order the areas stack as the page lists them: orderedAreas
                // holds them all either way, as ThemeAreaViewCollection.Add expects.
                theme.orderedAreas = theme.orderDefined ? areas.OrderBy(a => a.Order).ToList() : areas;
                for (int order = 0; order < theme.orderedAreas.Count; ++order)
                {
                    theme.orderedAreas[order].Order = order;
                }
                theme.updateIndependantModelAreas();
            }
            masterTheme.updateIndependantViewCount();
        }

        /// <summary>
        /// The areas on the page: the composite's components after the background, then the
        /// typed lists.
        /// </summary>
        private static List<Area> PageAreas(Theme theme)
        {
            Image composite = theme.GetNamedImage("background");
            IEnumerable<Area>[] lists = { composite == null ? null : composite.components.Skip(1), theme.text_areas, theme.BOM_tables,
                theme.Bend_tables, theme.Hole_tables, theme.GenericTables, theme.model_areas, theme.rectShape_areas,
                theme.horizontal_lines, theme.vertical_lines, theme.imported_notes };
            return lists.Where(l => l != null).SelectMany(l => l).ToList();
        }

        private static void Link(Group group, Group owner, List<Area> areas)
        {
            group.GroupOwner = owner;
            group.AddGroupAreas(group.AreaOrders.SelectMany(o => areas.Where(a => a.Order == o)).ToList());
            foreach (Group subGroup in group.SubGroups)
            {
                Link(subGroup, group, areas);
            }
        }
    }
}
