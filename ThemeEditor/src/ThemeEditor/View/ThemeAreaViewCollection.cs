/*
 * Exposes a Theme's layout areas as one flat, bindable list of Area, reading and writing the
 * Theme's own collections. When Theme.orderedAreas has entries, positions follow that list.
 * Otherwise positions run through the composite's components after slot 0, then text areas, BOM,
 * bend, hole and generic tables, model areas, rectangles, horizontal and vertical lines, and
 * imported notes. In both modes thumbnail_area and model_area end the list. Add, Insert, RemoveAt
 * and the indexer setter change the typed lists and raise ListChanged. The z-order methods move
 * entries within orderedAreas and keep each Order equal to its position, and their Undo
 * counterparts replay the same index dictionary in reverse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using ThemeDataModel;
using System.Windows.Data;
using System.Collections;

namespace ThemeEditor.View
{
    /// <summary>
    /// Owns no item storage: every member reads or writes the collections of Theme, so positions
    /// shift whenever those collections change, including changes made through other code holding
    /// the same Theme.
    /// </summary>
    public class ThemeAreaViewCollection : Utility.Collections.StronglyTypedList<Area>, IBindingList, INotifyPropertyChanged
    {
        /// <summary>
        /// The model behind every lookup here; assigned in the constructor and afterwards used
        /// without null checks, and a null theme makes the constructor throw when it reads
        /// paperHeight.
        /// </summary>
        public ThemeDataModel.Theme Theme
        {
            get;
            protected set;
        }

        /// <summary>
        /// Component 0 of Composite is reserved for the page background. The getter gives null when
        /// there is no composite, when it has no components, or when slot 0 is not an Image. The
        /// setter first creates a composite when none is stored, then appends the value if slot 0
        /// is missing or replaces slot 0, so later components keep their positions.
        /// </summary>
        public ThemeDataModel.Image BackgroundImage
        {
            get
            {
                if (null == Composite) return null;
                if (Composite.components.Count < 1) return null;
                return Composite.components[0] as ThemeDataModel.Image;
            }
            set
            {
                if (null == Composite)
                {
                    Composite = CreateComposite();
                }
                if(Composite.components.Count < 1)
                {
                    Composite.components.Add(value);
                }
                else
                {
                    Composite.components[0] = value;
                }
                if (null != PropertyChanged) PropertyChanged(this, new PropertyChangedEventArgs("BackgroundImage"));
            }
        }
        /// <summary>
        /// Not cached: each get asks Theme for the image named background, and each set stores the
        /// new one there and raises PropertyChanged, so any other holder of the same Theme sees the
        /// change. Because slot 0 of its components is the background, every flat position over the
        /// composite maps to components[index + 1].
        /// </summary>
        public ThemeDataModel.Image Composite        
        {
            get
            {
                return Theme.GetNamedImage("background");
            }
            set
            {
                Theme.SetNamedImage("background", value);
                if (null != PropertyChanged) PropertyChanged(this, new PropertyChangedEventArgs("Composite"));
            }
        }
        /// <summary>
        /// Sets RectConverter.ConversionParameter from the page size. It then makes sure the stored
        /// composite has a background in slot 0. When no image is stored, an empty composite is
        /// created. When the stored image has no components, a copy of it becomes the background of
        /// a new composite.
        /// </summary>
        public ThemeAreaViewCollection(ThemeDataModel.Theme theme)
        {
            Theme = theme;
            // Taken only when paperHeight is positive; Portrait uses paperHeight and any other
            // orientation string uses paperWidth.
            if (theme.paperHeight > 0)
            {
                if (theme.paperOrientation == "Portrait")
                {
                    RectConverter.ConversionParameter = theme.paperHeight;
                }
                else //Landscape
                {
                    RectConverter.ConversionParameter = theme.paperWidth;
                }
            }
            if (null == Composite)
            {
                Composite = CreateComposite();
            }
            else
            {
                if (Composite.components.Count < 1)
                {
                    // Fallback page size, kept when the paper dimensions are not positive; the
                    // same defaults and orientation swap appear in CreateComposite. For a
                    // non-Portrait orientation, width and height trade places: paperWidth 600 and
                    // paperHeight 800 give 800 by 600, while Portrait keeps 600 by 800.
                    double newpaperWidth = 792;
                    double newpaperHeight = 612;

                    if (Theme.paperWidth > 0)
                    {
                        if (Theme.paperOrientation == "Portrait")
                        {
                            newpaperWidth = Theme.paperWidth;
                        }
                        else
                        {
                            newpaperWidth = Theme.paperHeight;
                        }
                    }
                    if (Theme.paperHeight > 0)
                    {
                        if (Theme.paperOrientation == "Portrait")
                        {
                            newpaperHeight = Theme.paperHeight;
                        }
                        else
                        {
                            newpaperHeight = Theme.paperWidth;
                        }
                    }

                    // A copy, not the stored image, becomes slot 0. Its name is cleared and its
                    // bounds span the whole page from (0,0). A fresh composite then replaces the
                    // stored one in Theme and receives the copy as its first component.
                    ThemeDataModel.Image background = (ThemeDataModel.Image)Composite.Clone();                    
                    background.name = null;
                    background.left = 0;
                    background.right = newpaperWidth;
                    background.bottom = 0;
                    background.top = newpaperHeight;
                    Composite = CreateComposite();
                    Composite.components.Add(background);
                }
            }
        }

        //Converter to convert from the new area object to the old Thumbnail object
        public override int Add(Area item)
        {
            // Each type test is its own if, not else-if, so the item is appended to every typed
            // list whose type it matches. Image and LabelArea go into the composite after its
            // existing components, never into slot 0.
            if (item is ThemeDataModel.Image || item is ThemeDataModel.LabelArea)
            {
                //Add new background (composite) images or text-area labels
                Composite.components.Add(item);                
            }
            if (item is ThemeDataModel.TextArea)
            {
                Theme.text_areas.Add((ThemeDataModel.TextArea)item);
            }
            if (item is ThemeDataModel.BOMTable)
            {
                Theme.BOM_tables.Add((ThemeDataModel.BOMTable)item);
            }
            if (item is ThemeDataModel.BENDTable)
            {
                Theme.Bend_tables.Add((ThemeDataModel.BENDTable)item);
            }
            if (item is ThemeDataModel.HOLETable)
            {
                Theme.Hole_tables.Add((ThemeDataModel.HOLETable)item);
            }
            if (item is ThemeDataModel.GenericTableArea)
            {
                Theme.GenericTables.Add((ThemeDataModel.GenericTableArea)item);
            }
            if (item is ThemeDataModel.ModelArea)
            {
                Theme.model_areas.Add((ThemeDataModel.ModelArea)item);
                // Adding an independent viewport makes the Theme refresh its independent model
                // areas; other model area types skip this step.
                if (item is ThemeDataModel.ModelArea && (((ThemeDataModel.ModelArea)item).TypeModelArea == ThemeDataModel.viewPortType.INDEPENDENT_VIEWPORT))
                {
                    Theme.updateIndependantModelAreas();
                }
            }
            
            if (item is ThemeDataModel.RectangleShape)
            {
                Theme.rectShape_areas.Add((ThemeDataModel.RectangleShape)item);
            }
            if (item is ThemeDataModel.HorizontalLineShape)
            {
                Theme.horizontal_lines.Add((ThemeDataModel.HorizontalLineShape)item);
            }
            if (item is ThemeDataModel.VerticalLineShape)
            {
                Theme.vertical_lines.Add((ThemeDataModel.VerticalLineShape)item);
            }
            if (item is ThemeDataModel.ImportedNote)
            {
                Theme.imported_notes.Add((ThemeDataModel.ImportedNote)item);
            }
            
            // Restores a deleted item: it goes back into orderedAreas at its saved Order, and
            // every later entry gets Order equal to its new position. For example, A, B, C with
            // Orders 0, 1, 2 and a restored D with Order 1 becomes A, D, B, C, with B at 2 and C
            // at 3. Order must not exceed orderedAreas.Count, or Insert throws after the typed
            // list already holds the item.
            if (item.Order != -1 && item.IsDeleted)
            {
                //This item has been previously deleted.
                //we need to set its order properly and let all items know about the changed order
                Theme.orderedAreas.Insert(item.Order, item);
                //the areas that must be updated are those starting from the position just right after insertion
                for (int i = item.Order + 1; i < Theme.orderedAreas.Count; ++i)
                { 
                    Theme.orderedAreas[i].Order = i;
                }
                OnItemAdded(item.Order);                                                
                item.IsDeleted = false;
                return item.Order;
            }

            // A new item is appended to the end of orderedAreas.
            Theme.orderedAreas.Add(item);

            // Sums every typed list, which already holds the item, including all composite
            // components. It then subtracts one for the background in slot 0 and one more to make
            // the result zero-based, which gives the last position. For a composite with a
            // background and one image plus a just-added text area: 2 + 1 - 1 - 1 = 1. The result
            // becomes the item's Order.
            int newIndex = Theme.vertical_lines.Count + Theme.horizontal_lines.Count + Theme.rectShape_areas.Count + Theme.model_areas.Count + Theme.GenericTables.Count + Theme.BOM_tables.Count + Theme.text_areas.Count + Theme.imported_notes.Count + Composite.components.Count + Theme.Bend_tables.Count + Theme.Hole_tables.Count - 1-1;            
            item.Order = newIndex;
            OnItemAdded(newIndex);
            return newIndex;
        }

        /// <summary>
        /// Finds the position through IndexOf and removes by that position, so removal follows the
        /// same mode and the same CanRemove check as RemoveAt.
        /// </summary>
        public override void Remove(Area item)
        {
            RemoveAt(IndexOf(item));
        }

        /// <summary>
        /// Builds a full ToList snapshot on every call and searches it, so the result uses the same
        /// positions as enumeration; an absent item gives -1.
        /// </summary>
        public override int IndexOf(Area item)
        {
            //Result is pretty slow and memory expensive but its only for the binding operations so should
            //be fine.
            return ToList().IndexOf(item);
        }

        /// <summary>
        /// Inserts into the typed lists only, leaving orderedAreas and every Order untouched. The
        /// index walks the legacy layout one segment at a time. A segment accepts positions up to
        /// and including its Count, so inserting just past its last item works, but only when the
        /// item's type matches that segment; otherwise the index moves on to the next segment. If
        /// no segment takes the item, an ArgumentException is thrown.
        /// </summary>
        public override void Insert(int index, Area item)
        {
            // Kept for the ListChanged events, because index is reduced as segments are skipped.
            int origIndex = index;

            // Flat index i maps to components[i + 1], skipping the background. With bg, img1 and
            // img2, Insert(2, image) adds after img2. Insert(2, textArea) falls through instead:
            // index becomes 0, and the text area is placed before the first existing text area,
            // which sat at flat index 2.
            if (index < Composite.components.Count - 1 + 1)
            {
                if (item is ThemeDataModel.Image || item is ThemeDataModel.LabelArea)
                {
                    Composite.components.Insert(index + 1, item);
                    OnItemAdded(origIndex);
                    return;
                }
            }
            // Moves past the composite's non-background entries, so the text-area test sees an
            // index relative to text_areas.
            index -= (Composite.components.Count - 1);

            if (index < (Theme.text_areas.Count + 1) && item is ThemeDataModel.TextArea)
            {
                Theme.text_areas.Insert(index, (ThemeDataModel.TextArea)item);
                OnItemAdded(origIndex);
                return;
            }
            index -= Theme.text_areas.Count;
            if (index < (Theme.BOM_tables.Count + 1) && item is ThemeDataModel.BOMTable)
            {
                Theme.BOM_tables.Insert(index, (ThemeDataModel.BOMTable)item);
                OnItemAdded(origIndex);
                return;
            }
            index -= Theme.BOM_tables.Count;
            if (index < (Theme.Bend_tables.Count + 1) && item is ThemeDataModel.BENDTable)
            {
                Theme.Bend_tables.Insert(index, (ThemeDataModel.BENDTable)item);
                OnItemAdded(origIndex);
                return;
            }

            index -= Theme.Bend_tables.Count;
            if (index < (Theme.Hole_tables.Count + 1) && item is ThemeDataModel.HOLETable)
            {
                Theme.Hole_tables.Insert(index, (ThemeDataModel.HOLETable)item);
                OnItemAdded(origIndex);
                return;
            }
            index -= Theme.Hole_tables.Count;
            if (index < (Theme.GenericTables.Count + 1) && item is ThemeDataModel.GenericTableArea)
            {
                Theme.GenericTables.Insert(index, (ThemeDataModel.GenericTableArea)item);
                OnItemAdded(origIndex);
                return;
            }
            index -= Theme.GenericTables.Count;
            if (index < (Theme.model_areas.Count + 1) && item is ThemeDataModel.ModelArea)
            {
                Theme.model_areas.Insert(index, (ThemeDataModel.ModelArea)item);
                OnItemAdded(origIndex);
                return;
            }
           
            index -= Theme.model_areas.Count;
            if (index < (Theme.rectShape_areas.Count + 1) && item is ThemeDataModel.RectangleShape)
            {
                Theme.rectShape_areas.Insert(index, (ThemeDataModel.RectangleShape)item);
                OnItemAdded(origIndex);
                return;
            }
            index -= Theme.rectShape_areas.Count;
            if (index < (Theme.horizontal_lines.Count + 1) && item is ThemeDataModel.HorizontalLineShape)
            {
                Theme.horizontal_lines.Insert(index, (ThemeDataModel.HorizontalLineShape)item);
                OnItemAdded(origIndex);
                return;
            }
            index -= Theme.horizontal_lines.Count;
            if (index < (Theme.vertical_lines.Count + 1) && item is ThemeDataModel.VerticalLineShape)
            {
                Theme.vertical_lines.Insert(index, (ThemeDataModel.VerticalLineShape)item);
                OnItemAdded(origIndex);
                return;
            }
            index -= Theme.vertical_lines.Count;
            if (index < (Theme.imported_notes.Count + 1) && item is ThemeDataModel.ImportedNote)
            {
                Theme.imported_notes.Insert(index, (ThemeDataModel.ImportedNote)item);
                OnItemAdded(origIndex);
                return;
            }
            
            throw new ArgumentException("Only objects of type Image, LabelArea, or TextArea can be added");
        }

        /// <summary>
        /// Throws ArgumentException for the thumbnail_area and model_area positions, as CanRemove
        /// rejects them. The item is fetched through the indexer before anything changes, so the
        /// removal event can be raised after the lists are updated.
        /// </summary>
        public override void RemoveAt(int index)
        {
            if (!CanRemove(index)) throw new ArgumentException("Item cannot be removed");

            int origIndex = index;
            Area item = this[origIndex];            

            // In ordered mode, the item is removed by reference from the first typed list whose
            // type it matches, then from orderedAreas by position; this relies on the flat index
            // equalling its orderedAreas index. Order values of later entries are not renumbered
            // here; ReorderAll does that.
            if(Theme.orderedAreas.Count != 0)
            {
                if (item is ThemeDataModel.Image || item is ThemeDataModel.LabelArea)
                {
                    Composite.components.Remove(item);
                }
                else if (item is ThemeDataModel.TextArea)
                {
                    Theme.text_areas.Remove(item as ThemeDataModel.TextArea);
                }
                else if (item is ThemeDataModel.BOMTable)
                {
                    Theme.BOM_tables.Remove(item as ThemeDataModel.BOMTable);
                }
                else if (item is ThemeDataModel.BENDTable)
                {
                    Theme.Bend_tables.Remove(item as ThemeDataModel.BENDTable);
                }
                else if (item is ThemeDataModel.HOLETable)
                {
                    Theme.Hole_tables.Remove(item as ThemeDataModel.HOLETable);
                }
                else if (item is ThemeDataModel.GenericTableArea)
                {
                    Theme.GenericTables.Remove(item as ThemeDataModel.GenericTableArea);
                }
                else if (item is ThemeDataModel.ModelArea )
                {
                    // Removing a model area refreshes both this Theme's independent model areas
                    // and the view count of Theme.MasterTheme.
                    Theme.model_areas.Remove(item as ThemeDataModel.ModelArea);
                    Theme.updateIndependantModelAreas();
                    ThemeDataModel.Theme.MasterTheme.updateIndependantViewCount();
                }               
                else if (item is ThemeDataModel.RectangleShape)
                {
                    Theme.rectShape_areas.Remove(item as ThemeDataModel.RectangleShape);
                }
                else if (item is ThemeDataModel.HorizontalLineShape)
                {
                    Theme.horizontal_lines.Remove(item as ThemeDataModel.HorizontalLineShape);
                }
                else if (item is ThemeDataModel.VerticalLineShape)
                {
                    Theme.vertical_lines.Remove(item as ThemeDataModel.VerticalLineShape);
                }
                else if (item is ThemeDataModel.ImportedNote)
                {
                    Theme.imported_notes.Remove(item as ThemeDataModel.ImportedNote);
                }

                Theme.orderedAreas.RemoveAt(index);

                OnItemRemoved(origIndex, item);                
            }
            else
            {
                // Legacy mode removes by position, walking the segments in the same order as the
                // indexer. Here a model area removal refreshes only this Theme's independent model
                // areas, and only after the event.
                if (index < Composite.components.Count - 1)
                {
                    Composite.components.RemoveAt(index + 1);
                    OnItemRemoved(origIndex, item);
                    return;
                }
                index -= (Composite.components.Count - 1);

                if (index < Theme.text_areas.Count)
                {
                    Theme.text_areas.RemoveAt(index);
                    OnItemRemoved(origIndex, item);
                    return;
                }
                index -= Theme.text_areas.Count;
                if (index < Theme.BOM_tables.Count)
                {
                    Theme.BOM_tables.RemoveAt(index);
                    OnItemRemoved(origIndex, item);
                    return;
                }
                index -= Theme.BOM_tables.Count;
                if (index < Theme.Bend_tables.Count)
                {
                    Theme.Bend_tables.RemoveAt(index);
                    OnItemRemoved(origIndex, item);
                    return;
                }
                index -= Theme.Bend_tables.Count;
                if (index < Theme.Hole_tables.Count)
                {
                    Theme.Hole_tables.RemoveAt(index);
                    OnItemRemoved(origIndex, item);
                    return;
                }
                index -= Theme.Hole_tables.Count;
                if (index < Theme.GenericTables.Count)
                {
                    Theme.GenericTables.RemoveAt(index);
                    OnItemRemoved(origIndex, item);
                    return;
                }
                index -= Theme.GenericTables.Count;
                if (index < Theme.model_areas.Count)
                {
                    Theme.model_areas.RemoveAt(index);
                    OnItemRemoved(origIndex, item);
                    Theme.updateIndependantModelAreas();
                    return;
                }
                index -= Theme.model_areas.Count;
                if (index < Theme.rectShape_areas.Count)
                {
                    Theme.rectShape_areas.RemoveAt(index);
                    OnItemRemoved(origIndex, item);
                    return;
                }
                index -= Theme.rectShape_areas.Count;
                if (index < Theme.horizontal_lines.Count)
                {
                    Theme.horizontal_lines.RemoveAt(index);
                    OnItemRemoved(origIndex, item);
                    return;
                }
                index -= Theme.horizontal_lines.Count;
                if (index < Theme.vertical_lines.Count)
                {
                    Theme.vertical_lines.RemoveAt(index);
                    OnItemRemoved(origIndex, item);
                    return;
                }
                index -= Theme.vertical_lines.Count;
                if (index < Theme.imported_notes.Count)
                {
                    Theme.imported_notes.RemoveAt(index);
                    OnItemRemoved(origIndex, item);
                    return;
                }
                index -= Theme.imported_notes.Count;

                throw new ArgumentOutOfRangeException("index");
            }
        }

        /// <summary>
        /// Renumbers every orderedAreas entry so that Order equals its position, for instance after
        /// RemoveAt leaves gaps. It raises no ListChanged event, since no position changes.
        /// </summary>
        public void ReorderAll()
        {
            for (int i = 0; i < Theme.orderedAreas.Count; ++i)
            {
                Theme.orderedAreas[i].Order = i;
            }
        }        

        //Converter to convert from the Thumbnail object to the new area object
        public override Area this[int index]
        {
            // In ordered mode, with n equal to orderedAreas.Count, positions 0 to n-1 are
            // orderedAreas entries, n is thumbnail_area and n+1 is model_area. Any larger index is
            // reduced by n and falls through to the legacy walk below.
            get
            {
                //Check is we have any object added using new code i.e. using the new add/remove interface.
                //If yes then we need to get the areas from that list rather than from existing collections.
                if(Theme.orderedAreas.Count != 0)
                {
                    //If index is still remaining in dynamic added layout area range the return it
                    int layoutAreaCount = Theme.orderedAreas.Count;
                    if (index < layoutAreaCount)
                    {
                        return Theme.orderedAreas[index];
                    }
                    index -= layoutAreaCount;
                    switch (index)
                    {
                        case 0:
                            return Theme.thumbnail_area;
                        case 1:
                            return Theme.model_area;
                        default:
                            break;
                    }
                }

                // Legacy walk: each segment either holds the index or has its length subtracted
                // from it. With bg and img in the composite and text areas t0 and t1, index 0
                // gives img. Index 1 becomes 0 after subtracting one and gives t0, and index 2
                // gives t1.
                if (index < Composite.components.Count - 1)
                {
                    return Composite.components[index + 1];
                }
                index -= (Composite.components.Count - 1);

                if (index < Theme.text_areas.Count)
                {
                    return Theme.text_areas[index];
                }
                index -= Theme.text_areas.Count;
                if (index < Theme.BOM_tables.Count)
                {
                    return Theme.BOM_tables[index];
                }
                index -= Theme.BOM_tables.Count;
                if (index < Theme.Bend_tables.Count)
                {
                    return Theme.Bend_tables[index];
                }
                index -= Theme.Bend_tables.Count;
                if (index < Theme.Hole_tables.Count)
                {
                    return Theme.Hole_tables[index];
                }
                index -= Theme.Hole_tables.Count;
                if (index < Theme.GenericTables.Count)
                {
                    return Theme.GenericTables[index];
                }
                index -= Theme.GenericTables.Count;
                if (index < Theme.model_areas.Count)
                {
                    return Theme.model_areas[index];
                }
                index -= Theme.model_areas.Count;
                if (index < Theme.rectShape_areas.Count)
                {
                    return Theme.rectShape_areas[index];
                }
                index -= Theme.rectShape_areas.Count;
                if (index < Theme.horizontal_lines.Count)
                {
                    return Theme.horizontal_lines[index];
                }
                index -= Theme.horizontal_lines.Count;
                if (index < Theme.vertical_lines.Count)
                {
                    return Theme.vertical_lines[index];
                }
                index -= Theme.vertical_lines.Count;
                if (index < Theme.imported_notes.Count)
                {
                    return Theme.imported_notes[index];
                }
                index -= Theme.imported_notes.Count;

                // After all typed lists, the next two positions are thumbnail_area and model_area,
                // returned even when null; anything further throws ArgumentOutOfRangeException.
                switch (index)
                {
                    case 0:
                        return Theme.thumbnail_area;
                    case 1:
                        return Theme.model_area;
                    default:
                        throw new ArgumentOutOfRangeException("index");
                }
            }
            // Replaces in orderedAreas first where the index lies in it (the legacy layout leaves
            // it empty), then in the typed segment the index falls in. Each
            // cast throws InvalidCastException when value's type does not match that segment, and
            // orderedAreas has already been changed by then.
            set
            {
                // origIndex is the position OnItemSet reports, and a replacement is announced as
                // ItemAdded rather than ItemChanged.
                int origIndex = index;
                //Always set added Order as well to reflect the changed order of the items in 
                //this collection - this is required to workaround a problem in the .NET library where
                //the BindingListCollectionView will call Move routine then will call set with same
                //parameters
                if (index < Theme.orderedAreas.Count)
                    Theme.orderedAreas[index] = value;
                
                // The typed-list walk runs in both modes and always counts positions in the legacy
                // layout. Values stored into the composite are not cast, so any Area can be placed
                // there.
                if (index < Composite.components.Count - 1)
                {
                    Composite.components[index + 1] = value;
                    OnItemSet(origIndex);
                    return;
                }
                index -= (Composite.components.Count - 1);

                if (index < Theme.text_areas.Count)
                {
                    Theme.text_areas[index] = (ThemeDataModel.TextArea)value;
                    OnItemSet(origIndex);
                    return;
                }
                index -= Theme.text_areas.Count;
                if (index < Theme.BOM_tables.Count)
                {
                    Theme.BOM_tables[index] = (ThemeDataModel.BOMTable)value;
                    OnItemSet(origIndex);
                    return;
                }
                index -= Theme.BOM_tables.Count;
                if (index < Theme.Bend_tables.Count)
                {
                    Theme.Bend_tables[index] = (ThemeDataModel.BENDTable)value;
                    OnItemSet(origIndex);
                    return;
                }
                index -= Theme.Bend_tables.Count;
                if (index < Theme.Hole_tables.Count)
                {
                    Theme.Hole_tables[index] = (ThemeDataModel.HOLETable)value;
                    OnItemSet(origIndex);
                    return;
                }
                index -= Theme.Hole_tables.Count;
                if (index < Theme.GenericTables.Count)
                {
                    Theme.GenericTables[index] = (ThemeDataModel.GenericTableArea)value;
                    OnItemSet(origIndex);
                    return;
                }
                index -= Theme.GenericTables.Count;
                if (index < Theme.model_areas.Count)
                {
                    Theme.model_areas[index] = (ThemeDataModel.ModelArea)value;
                    OnItemSet(origIndex);
                    // Replacing a model area refreshes the Theme's independent model areas after
                    // the event.
                    Theme.updateIndependantModelAreas();
                    return;
                }
                index -= Theme.model_areas.Count;
                if (index < Theme.rectShape_areas.Count)
                {
                    Theme.rectShape_areas[index] = (ThemeDataModel.RectangleShape)value;
                    OnItemSet(origIndex);
                    return;
                }
                index -= Theme.rectShape_areas.Count;
                if (index < Theme.horizontal_lines.Count)
                {
                    Theme.horizontal_lines[index] = (ThemeDataModel.HorizontalLineShape)value;
                    OnItemSet(origIndex);
                    return;
                }
                index -= Theme.horizontal_lines.Count;
                if (index < Theme.vertical_lines.Count)
                {
                    Theme.vertical_lines[index] = (ThemeDataModel.VerticalLineShape)value;
                    OnItemSet(origIndex);
                    return;
                }
                index -= Theme.vertical_lines.Count;
                if (index < Theme.imported_notes.Count)
                {
                    Theme.imported_notes[index] = (ThemeDataModel.ImportedNote)value;
                    OnItemSet(origIndex);
                    return;
                }
                index -= Theme.imported_notes.Count;

                // The two positions after the typed lists: thumbnail_area cannot be replaced,
                // while model_area can. Any further index changes nothing but still raises
                // OnItemSet.
                switch (index)
                {
                    case 0:
                        throw new ArgumentException("Cannont set thumbnail area");
                    case 1:
                        Theme.model_area = (ThemeDataModel.ModelArea)value;
                        break;                    
                    default:
                        break;
                }

                OnItemSet(origIndex);
            }
        }

        /// <summary>
        /// Collects the removable areas first and removes them afterwards, because each removal
        /// shifts later positions and an index loop would skip items. thumbnail_area and model_area
        /// stay, since CanRemove rejects their positions. Each removal raises its own ItemDeleted,
        /// and no Reset is sent.
        /// </summary>
        public override void Clear()
        {
            List<Area> canRemove = new List<Area>();
            for (int i = 0; i < Count; ++i)
            {
                if (CanRemove(i))
                {
                    canRemove.Add(this[i]);
                }
            }

            foreach (Area area in canRemove)
            {
                Remove(area);
            }
        }

        /// <summary>
        /// Checks membership against a fresh ToList snapshot, with List.Contains comparing through
        /// the item's Equals.
        /// </summary>
        public override bool Contains(Area item)
        {
            return ToList().Contains(item);
        }

        /// <summary>
        /// Writes the enumeration snapshot starting at arrayIndex with no length check first, so a
        /// short array fails partway through with the earlier slots already written.
        /// </summary>
        public override void CopyTo(Area[] array, int arrayIndex)
        {
            foreach (Area area in this)
            {
                array.SetValue(area, arrayIndex++);
            }
        }

        /// <summary>
        /// Always computed from the typed lists, whichever mode the indexer uses. It adds the
        /// composite components minus the background slot, two for thumbnail_area and model_area
        /// even when they are null, and every other typed list. A background and one image plus one
        /// text area give 2 - 1 + 1 + 1 + 1 = 4 positions.
        /// </summary>
        public override int Count
        {
            get { return Composite.components.Count - 1 + 1 + 1 + Theme.text_areas.Count + Theme.BOM_tables.Count  + Theme.GenericTables.Count + Theme.model_areas.Count + Theme.rectShape_areas.Count  + Theme.horizontal_lines.Count + Theme.vertical_lines.Count + Theme.imported_notes.Count + Theme.Bend_tables.Count +Theme.Hole_tables.Count; }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Enumerates a fresh ToList snapshot, so adding or removing during a foreach neither
        /// throws nor changes the items visited; null thumbnail_area and model_area are left out.
        /// </summary>
        public override IEnumerator<Area> GetEnumerator()
        {
            return ToList().GetEnumerator();
        }

        public override bool IsFixedSize
        {
            get { return false;}
        }

        public override bool IsSynchronized
        {
            get { return false; }
        }

        public override object SyncRoot
        {
            get { return this; }
        }

        /// <summary>
        /// The IBindingList index, sort and search operations and AddNew are not supported and
        /// throw NotSupportedException. The Allow and Supports properties below tell binders the
        /// same: editing and removal are allowed, but creating new items is not.
        /// </summary>
        public void AddIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        public object AddNew()
        {
            throw new NotSupportedException();
        }

        public bool AllowEdit
        {
            get { return true; }
        }

        public bool AllowNew
        {
            get { return false; }
        }

        public bool AllowRemove
        {
            get { return true; }
        }

        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            throw new NotSupportedException();
        }

        public int Find(PropertyDescriptor property, object key)
        {
            throw new NotSupportedException();
        }

        public bool IsSorted
        {
            get { return false; }
        }

        /// <summary>
        /// Raised through the private On* helpers, with positions in this list's flat indexing.
        /// </summary>
        public event ListChangedEventHandler ListChanged;

        public void RemoveIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        public void RemoveSort()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Throws rather than returning a value, so callers should check IsSorted, which is always
        /// false, before reading it.
        /// </summary>
        public ListSortDirection SortDirection
        {
            get { throw new NotSupportedException(); }
        }

        public PropertyDescriptor SortProperty
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// True because Add, Insert, RemoveAt, the indexer setter and the move methods raise
        /// ListChanged; changes to Order values alone raise nothing.
        /// </summary>
        public bool SupportsChangeNotification
        {
            get { return true; }
        }

        public bool SupportsSearching
        {
            get { return false; }
        }

        public bool SupportsSorting
        {
            get { return false; }
        }

        /// <summary>
        /// Raised by the BackgroundImage and Composite setters, carrying the property's name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises ItemMoved with the destination index first and the source index second, matching
        /// the ListChangedEventArgs constructor; nothing is sent when no handler is attached.
        /// </summary>
        private void OnItemMoved(int newIndex, int oldIndex, Area item)
        {
            if (null != ListChanged)
            {
                ListChanged(this, new ListChangedEventArgs(ListChangedType.ItemMoved, newIndex, oldIndex));
            }
        }

        /// <summary>
        /// A replaced item is announced as ItemAdded at its index, with -1 as the old index.
        /// </summary>
        private void OnItemSet(int newIndex)
        {
            if (null != ListChanged)
            {
                ListChanged(this, new ListChangedEventArgs(ListChangedType.ItemAdded, newIndex, -1));
            }
        }

        /// <summary>
        /// Reports the position the item held before removal; the item argument is not passed to
        /// the event.
        /// </summary>
        private void OnItemRemoved(int index, Area item)
        {
            if (null != ListChanged)
            {
                ListChanged(this, new ListChangedEventArgs(ListChangedType.ItemDeleted, index, -1));
            }
        }

        private void OnItemAdded(int index)
        {
            if (null != ListChanged)
            {
                ListChanged(this, new ListChangedEventArgs(ListChangedType.ItemAdded, index, -1));
            }
        }

        /// <summary>
        /// Announces an in-place change at index as ItemChanged.
        /// </summary>
        private void OnItemChanged(int index, Area item)
        {
            if (null != ListChanged)
            {
                ListChanged(this, new ListChangedEventArgs(ListChangedType.ItemChanged, index, -1));
            }
        }

        /// <summary>
        /// Builds the same sequence as the indexer, except that a null thumbnail_area or model_area
        /// is skipped rather than included.
        /// </summary>
        private List<Area> ToList()
        {
            List<Area> list = new List<Area>();
            if (Theme.orderedAreas.Count != 0)
            {
                foreach (Area area in Theme.orderedAreas)
                {
                    list.Add(area);
                }
                if (Theme.thumbnail_area != null)
                {
                    list.Add(Theme.thumbnail_area);
                }
                if (Theme.model_area != null)
                {
                    list.Add(Theme.model_area);
                }
                return list;
            }
            else
            {
                // The first MoveNext steps over slot 0, the background, so only later components
                // are listed. With no components, both calls return false and nothing is added.
                List<Area>.Enumerator components = Composite.components.GetEnumerator();
                components.MoveNext();
                while(components.MoveNext())
                {
                    list.Add(components.Current);
                }
                
                foreach (ThemeDataModel.TextArea text in Theme.text_areas)
                {
                    list.Add(text);
                }
                foreach (ThemeDataModel.BOMTable table in Theme.BOM_tables)
                {
                    list.Add(table);
                }
                foreach (ThemeDataModel.BENDTable table in Theme.Bend_tables)
                {
                    list.Add(table);
                }
                foreach (ThemeDataModel.HOLETable table in Theme.Hole_tables)
                {
                    list.Add(table);
                }
                foreach (ThemeDataModel.GenericTableArea table in Theme.GenericTables)
                {
                    list.Add(table);
                }
                foreach (ThemeDataModel.ModelArea modelArea in Theme.model_areas)
                {
                    list.Add(modelArea);
                }
                foreach (ThemeDataModel.RectangleShape rectangle in Theme.rectShape_areas)
                {
                    list.Add(rectangle);
                }
                foreach (ThemeDataModel.HorizontalLineShape line in Theme.horizontal_lines)
                {
                    list.Add(line);
                }
                foreach (ThemeDataModel.VerticalLineShape line in Theme.vertical_lines)
                {
                    list.Add(line);
                }
                foreach (ThemeDataModel.ImportedNote note in Theme.imported_notes)
                {
                    list.Add(note);
                }
                if (Theme.thumbnail_area != null)
                {
                    list.Add(Theme.thumbnail_area);
                }
                if (Theme.model_area != null)
                {
                    list.Add(Theme.model_area);
                }
                return list;
            }
        }

        /// <summary>
        /// A position is removable when it lies before the thumbnail_area and model_area slots,
        /// that is, below the count of every typed list with the background excluded. A background
        /// plus one image and one text area give a bound of 2, so positions 0 and 1 are removable
        /// and 2 and 3 are not.
        /// </summary>
        public bool CanRemove(int index)
        {
            return index < (Composite.components.Count - 1) + 
                    Theme.text_areas.Count + 
                    Theme.BOM_tables.Count +
                    Theme.GenericTables.Count + 
                    Theme.model_areas.Count + 
                    Theme.rectShape_areas.Count + 
                    Theme.horizontal_lines.Count +
                    Theme.vertical_lines.Count +
                    Theme.imported_notes.Count +
                    Theme.Bend_tables.Count +
                    Theme.Hole_tables.Count;
        }
        /// <summary>
        /// Resolves the area's position with IndexOf and applies the same bound.
        /// </summary>
        public bool CanRemove(Area area)
        {
            return CanRemove(this.IndexOf(area));
        }
        /// <summary>
        /// Works on the composite only, moving the area to slot 1 just above the background; any
        /// other area raises ArgumentException. Components bg, a, b, c with SendToBack(c) give bg,
        /// c, a, b. This is reported as a move from flat position 2 to 0, since flat positions are
        /// component slots minus one.
        /// </summary>
        public void SendToBack(ThemeDataModel.Area area)
        {
            if (Composite.components.Contains(area))
            {
                int origIndex = Composite.components.IndexOf(area);
                Composite.components.RemoveAt(origIndex);
                Composite.components.Insert(1, area);
                OnItemMoved(0, origIndex - 1, area);
                return;
            }
            throw new ArgumentException("This item cannot be moved");
        }
        /// <summary>
        /// Moves a composite component to the last slot. bg, a, b, c with BringToFront(a) give bg,
        /// b, c, a, reported as a move from flat position 0 to 2. Areas outside the composite raise
        /// ArgumentException.
        /// </summary>
        public void BringToFront(ThemeDataModel.Area area)
        {
            if (Composite.components.Contains(area))
            {
                int origIndex = Composite.components.IndexOf(area);
                Composite.components.RemoveAt(origIndex);
                Composite.components.Add(area);
                int newIndex = Composite.components.Count - 1;
                OnItemMoved(newIndex - 1, origIndex - 1, area);
                return;
            }
            throw new ArgumentException("This item cannot be moved");
        }

        /// <summary>
        /// mapAreaOldIndex maps each selected area to its orderedAreas index before the call. Keys
        /// are taken in the dictionary's enumeration order: the first goes to the last slot, the
        /// next just below it, and so on. An area already in its target slot stays, and the target
        /// moves down; keys absent from orderedAreas are skipped. RemoveAt uses the recorded index,
        /// so recorded indices must still hold when each key is reached, as they do when keys run
        /// from highest to lowest old index.
        /// </summary>
        public void BringAreaToFront(Dictionary<Area,int> mapAreaOldIndex )
        {
            
            int origIndex = -1;
            //newIndex is to track the top most position in the layout area list and 
            //decremented by 1 in each iteration so that each area will be brought to front one by one.
            int newIndex = Theme.orderedAreas.Count-1;
            //To track if we have moved any item in this list
            bool fItemsMoved = false;         
            foreach(Area key in mapAreaOldIndex.Keys)
            {

                if (Theme.orderedAreas.Contains(key) && mapAreaOldIndex.TryGetValue(key,out origIndex))
                {
                    if (origIndex == newIndex)
                    {
                        newIndex--;
                        continue; //The area is already at the front, next one
                    }
                    // For example, A, B, C, D with keys C:2 then A:0: C moves to slot 3, giving A,
                    // B, D, C, and then A moves to slot 2, giving B, D, A, C.
                    Theme.orderedAreas.RemoveAt(origIndex);
                    Theme.orderedAreas.Insert(newIndex, key);                 
                    OnItemMoved(newIndex, origIndex, key);
                    newIndex--;
                    fItemsMoved = true;
                }              
            }
            
            //Now update Orders of all the items right from lower index where first item was moved
            if (fItemsMoved && origIndex != -1)
            {
                // origIndex still holds the last key's recorded index, and every entry from there
                // to the end gets Order equal to its position; in the example above that starts at
                // 0.
                for (int i = origIndex; i < Theme.orderedAreas.Count; ++i)
                {
                    Theme.orderedAreas[i].Order = i;
                }
            }
        }
        /// <summary>
        /// Restores the positions recorded in mapAreaOldIndex, walking the keys in reverse so that
        /// the last move is undone first. Each area moves from its current position to its recorded
        /// one, and the move is reported as ItemMoved. Continuing the example, B, D, A, C with keys
        /// A then C: A returns to 0, giving A, B, D, C, and then C returns to 2, giving A, B, C, D.
        /// </summary>
        public void UndoBringAreaToFront(Dictionary<Area, int> mapAreaOldIndex)
        {
            
            int newIndex = -1;
            int origIndex = -1;
            //Set newIndex when we are about to move an item so that rest of the items after it must get their proper
            //Order updated so we can fix the issue of duplicate Order when next time new item is added again
            int firstItemOldIndex = -1;
            bool fItemsMoved = false;
            List<Area> orderedKeys = new List<Area>();
            foreach (Area keyArea in mapAreaOldIndex.Keys)
            {
                orderedKeys.Add(keyArea);
            }
            orderedKeys.Reverse();

            foreach (Area key in orderedKeys)
            {
                if (Theme.orderedAreas.Contains(key))
                {
                    mapAreaOldIndex.TryGetValue(key, out newIndex);
                    origIndex = Theme.orderedAreas.IndexOf(key);
                    if (newIndex != origIndex)
                    {
                        //Set the first item old index that we are about to moving so that all the items later must get 
                        //proper Orders updated 
                        if (!fItemsMoved)
                        {
                            firstItemOldIndex = newIndex;
                        }

                        Theme.orderedAreas.Remove(key);
                        Theme.orderedAreas.Insert(newIndex, key);
                        OnItemMoved(newIndex, origIndex, key);  
                        fItemsMoved = true;
                    }
                }
            }


            //Now update Orders of all the items
            if (fItemsMoved && firstItemOldIndex != -1)
            {
                // Renumbers from the recorded index of the first area moved back in this walk to
                // the end of the list.
                for (int i = firstItemOldIndex; i < Theme.orderedAreas.Count; ++i)
                {
                    Theme.orderedAreas[i].Order = i;
                }
            }
        }

        /// <summary>
        /// Moves each selected area up one slot by swapping it with its neighbour. lastItemOldIndex
        /// holds the slot the previous key ended in. An area that is already last, or whose next
        /// slot is that one, stays and becomes the new limit, so a selected block at the top keeps
        /// its order. Recorded indices are used directly, which suits keys running from highest to
        /// lowest. A, B, C, D with C:2 then B:1 give A, B, D, C, then A, D, B, C.
        /// </summary>
        public void BringOneStepForward(Dictionary<Area,int> mapAreaOldIndex )
        {
            int origIndex = -1;            
            int lastIndex = Theme.orderedAreas.Count - 1;
            int lastItemOldIndex = -1;
                        
            foreach (Area key in mapAreaOldIndex.Keys)
            {
                if (Theme.orderedAreas.Contains(key) && mapAreaOldIndex.TryGetValue(key, out origIndex))
                {
                    if (origIndex == lastIndex || lastItemOldIndex == (origIndex + 1))
                    {
                        //The area is already at the end, next one
                        lastItemOldIndex = origIndex;
                        continue;
                    }
                    Theme.orderedAreas.RemoveAt(origIndex);
                    Theme.orderedAreas.Insert(origIndex+1, key);
                    OnItemMoved(origIndex+1, origIndex, key);
                    // Only the two swapped slots change, so only their Order values are rewritten.
                    Theme.orderedAreas[origIndex].Order = origIndex;
                    Theme.orderedAreas[origIndex + 1].Order = origIndex + 1;
                    lastItemOldIndex =  origIndex + 1;
                }                
            }
        }
        /// <summary>
        /// Undoes BringOneStepForward in reverse key order, returning each area to its recorded
        /// index and rewriting Order for that slot and the next one. From A, D, B, C with keys B:1
        /// and C:2, B goes back to 1, giving A, B, D, C, and then C goes to 2, giving A, B, C, D.
        /// </summary>
        public void UndoBringOneStepForward(Dictionary<Area, int> mapAreaOldIndex)
        {
            int newIndex = -1;
            int origIndex = -1;
                                   
            //track the List of keys and revert it , so that undo is done for last item first
            List<Area> orderedKeys = new List<Area>();
            foreach (Area keyArea in mapAreaOldIndex.Keys)
            {
                orderedKeys.Add(keyArea);
            }
            orderedKeys.Reverse();

            foreach (Area key in orderedKeys)
            {
                if (Theme.orderedAreas.Contains(key))
                {
                    mapAreaOldIndex.TryGetValue(key, out newIndex);
                    origIndex = Theme.orderedAreas.IndexOf(key);
                    if (newIndex != origIndex)
                    {
                        Theme.orderedAreas.Remove(key);
                        Theme.orderedAreas.Insert(newIndex, key);
                        OnItemMoved(newIndex, origIndex, key);
                        Theme.orderedAreas[newIndex].Order = newIndex;
                        Theme.orderedAreas[newIndex + 1].Order = newIndex + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of BringOneStepForward: each area swaps with the slot below it. firstItemOldIndex
        /// holds where the previous key ended, and an area at slot 0 or blocked by that key stays.
        /// Keys running from lowest to highest old index keep the recorded indices valid. A, B, C,
        /// D with B:1 then C:2 give B, A, C, D, then B, C, A, D.
        /// </summary>
        public void SendOneStepBackward(Dictionary<Area,int> mapAreaOldIndex )
        {
            int origIndex = -1;            
            int firstItemOldIndex = -1;
            foreach (Area key in mapAreaOldIndex.Keys)
            {
                if (Theme.orderedAreas.Contains(key) && mapAreaOldIndex.TryGetValue(key, out origIndex))
                {
                    if (origIndex == 0 || firstItemOldIndex == (origIndex - 1))
                    {
                        //The area is already at the start, next one                        
                        firstItemOldIndex = origIndex;
                        continue; 
                    }
                    Theme.orderedAreas.RemoveAt(origIndex);
                    Theme.orderedAreas.Insert(origIndex - 1, key);
                    OnItemMoved(origIndex - 1, origIndex, key);
                    Theme.orderedAreas[origIndex].Order = origIndex;
                    Theme.orderedAreas[origIndex - 1].Order = origIndex - 1;
                    firstItemOldIndex = origIndex - 1;
                }                
            }
        }
        /// <summary>
        /// Returns each area to its recorded index in reverse key order and rewrites Order for that
        /// slot and the one below. The event reports newIndex - 1 as the source, which is the slot
        /// an area occupies after one step back. From B, C, A, D with keys C then B, C goes back to
        /// 2, giving B, A, C, D, and then B goes to 1, giving A, B, C, D.
        /// </summary>
        public void UndoSendOneStepBackward(Dictionary<Area, int> mapAreaOldIndex)
        {
            int newIndex = -1;
            int origIndex = -1;        
            //track the List of keys and revert it , so that undo is done for last item first
            List<Area> orderedKeys = new List<Area>();
            foreach (Area keyArea in mapAreaOldIndex.Keys)
            {
                orderedKeys.Add(keyArea);
            }
            orderedKeys.Reverse();

            foreach (Area key in orderedKeys)
            {
                if (Theme.orderedAreas.Contains(key))
                {
                    mapAreaOldIndex.TryGetValue(key, out newIndex);
                    origIndex = Theme.orderedAreas.IndexOf(key);
                    if (newIndex != origIndex)
                    {
                        Theme.orderedAreas.Remove(key);
                        Theme.orderedAreas.Insert(newIndex, key);
                        OnItemMoved(newIndex, newIndex - 1, key);

                        Theme.orderedAreas[newIndex].Order = newIndex;
                        Theme.orderedAreas[newIndex -  1].Order = newIndex - 1;
                    }
                }
            }
        }
        
        /// <summary>
        /// Sends the selected areas to the bottom in key order: the first goes to slot 0, the next
        /// to slot 1, and so on. An area already in its target slot is left in place. Keys running
        /// from lowest to highest old index keep the recorded indices valid. A, B, C, D with C:2
        /// then D:3 give C, A, B, D, then C, D, A, B.
        /// </summary>
        public void SendAreaToBack(Dictionary<Area,int> mapAreaOldIndex)
        {
            int newIndex = 0;
            int origIndex = -1;
            bool fItemsMoved = false;

            foreach (Area key in mapAreaOldIndex.Keys)
            {
                if (Theme.orderedAreas.Contains(key) && mapAreaOldIndex.TryGetValue(key, out origIndex))
                {
                    if (origIndex == newIndex)
                    {
                        newIndex++; //So that each image is sent to bottom one by one.
                        continue; //The area is already at the bottom, next one
                    }
                    Theme.orderedAreas.RemoveAt(origIndex);
                    Theme.orderedAreas.Insert(newIndex, key);
                    
                    OnItemMoved(newIndex, origIndex, key);
                    newIndex++;
                    fItemsMoved = true;
                }                
            }
            
            // Renumbers slots 0 through the last key's recorded index. Entries above the highest
            // moved old index keep their positions, so their Order stays correct when keys come in
            // ascending order.
            if (fItemsMoved && origIndex != -1)
            {
                for (int i = 0; i <= origIndex; ++i)
                {
                    Theme.orderedAreas[i].Order = i;
                }
            }
        }
        /// <summary>
        /// Walks the keys in reverse, moving each area from its current position back to its
        /// recorded index. lastIndexOriginal is the recorded index of the first area moved, and
        /// slots 0 through it are renumbered. From C, D, A, B with keys D:3 then C:2, D returns to
        /// 3, giving C, A, B, D, and then C returns to 2, giving A, B, C, D.
        /// </summary>
        public void UndoSendAreaToBack(Dictionary<Area, int> mapAreaOldIndex)
        {
            int newIndex = 0;
            int origIndex = -1;
            int lastIndexOriginal = -1; //track the orignal index at which send back was done last time..

            bool fItemsMoved = false;

            List<Area> orderedKeys = new List<Area>();
            foreach (Area keyArea in mapAreaOldIndex.Keys)
            {                
                orderedKeys.Add(keyArea);
            }
            orderedKeys.Reverse();

            foreach (Area key in orderedKeys)
            {                
                mapAreaOldIndex.TryGetValue(key, out origIndex);
                newIndex = Theme.orderedAreas.IndexOf(key);
                if (newIndex != origIndex)
                {
                    if (!fItemsMoved)
                    {
                        lastIndexOriginal = origIndex;
                    }
                    Theme.orderedAreas.Remove(key);
                    Theme.orderedAreas.Insert(origIndex, key);
                    OnItemMoved(origIndex, newIndex, key);

                    fItemsMoved = true;
                }                
            }
            //update Orders
            if (fItemsMoved && lastIndexOriginal != -1)
            {
                for (int i = 0; i <= lastIndexOriginal; ++i)
                {
                    Theme.orderedAreas[i].Order = i;
                }
            }
        }

        /// <summary>
        /// Thin wrappers over the Theme's named-image lookup and store.
        /// </summary>
        private ThemeDataModel.Image GetNamedImage(string name)
        {
            return Theme.GetNamedImage(name);            
        }
        private void SetNamedImage(string name, ThemeDataModel.Image image)
        {
            Theme.SetNamedImage(name, image);
        }

        /// <summary>
        /// Builds, but does not store, an empty composite spanning the page from (0,0) to the
        /// computed width and height. It uses the same defaults and orientation swap as the
        /// constructor, with img set to composite.jpg. Callers assign the result to Composite, and
        /// it has no background in slot 0 until one is added.
        /// </summary>
        public ThemeDataModel.Image CreateComposite()
        {
            double newpaperWidth = 792;
            double newpaperHeight = 612;

            if (Theme.paperWidth > 0)
            {
                if (Theme.paperOrientation == "Portrait")
                {
                    newpaperWidth = Theme.paperWidth;
                }
                else
                {
                    newpaperWidth = Theme.paperHeight;
                }
            }
            if (Theme.paperHeight > 0)
            {
                if (Theme.paperOrientation == "Portrait")
                {
                    newpaperHeight = Theme.paperHeight;
                }
                else
                {
                    newpaperHeight = Theme.paperWidth;
                }
            }

            return new ThemeDataModel.Image()
            {
                components = new List<Area>(),
                left = 0,
                right = newpaperWidth,
                bottom = 0,
                top = newpaperHeight,
                img = "composite.jpg"
            };
        }
    }
}
