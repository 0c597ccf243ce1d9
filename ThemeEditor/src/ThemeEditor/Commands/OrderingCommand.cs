namespace ThemeEditor.Commands
{
    using System.Collections.Generic;
    using ThemeDataModel;
    using ThemeEditor.View;
    using Utility.Undo;

    /// <summary>
    /// Defines the OrderingCommand class
    /// </summary>
    internal class OrderingCommand : Command
    {
        /// <summary>
        /// Here is the ThemeAreaViewCollection collection of Area declared
        /// </summary>
        private ThemeAreaViewCollection collectionOfAreas;

        /// <summary>
        /// Here is the OrderMode of OrderingMode declared
        /// </summary>
        private OrderingMode orderMode;

        /// <summary>
        /// Map declared to remember Area old index
        /// </summary>
        private Dictionary<Area, int> mapAreaOldIndex;

        /// <summary>
        /// Initializes a new instance of the OrderingCommand class
        /// </summary>
        /// <param name="ordertype">order type</param>
        /// <param name="areas">Area collection</param>
        /// <param name="inAreas">Areas to be ordered</param>
        public OrderingCommand(OrderingMode ordertype, ThemeAreaViewCollection areas, List<Area> inAreas)
        {
            this.orderMode = ordertype;
            this.collectionOfAreas = areas;
            List<Area> sortedAreas = new List<Area>();

            // inAreas is sorted in place, so the caller's list is reordered as well.
            sortedAreas = inAreas;
            switch (ordertype)
            {
                case OrderingMode.BRING_TO_FRONT:
                case OrderingMode.BRING_ONESTEP_FORWARD:
                    {
                        // Forward moves handle the frontmost area first, and backward moves the
                        // rearmost first, so moving one area does not push the next one out of
                        // place.
                        sortedAreas.Sort(Area.compareOrderDescending);
                    }

                    break;
                case OrderingMode.SEND_ONESTEP_BACKWARD:
                case OrderingMode.SEND_TO_BACK:
                    {
                        sortedAreas.Sort(Area.compareOrderAscending);
                    }

                    break;
            }

            this.mapAreaOldIndex = new Dictionary<Area, int>();
            foreach (Area area in sortedAreas)
            {
                // The old indexes are captured at build time, before any reorder, and each undo
                // method reads them back.
                this.mapAreaOldIndex.Add(area, areas.IndexOf(area));
            }
        }

        /// <summary>
        /// DoCommand Method for OrderingCommand
        /// </summary>
        public override void DoCommand()
        {
            switch (this.orderMode)
            {
                case OrderingMode.BRING_TO_FRONT:
                    {
                        // ** called collection models function either to bring to font       
                        this.collectionOfAreas.BringAreaToFront(this.mapAreaOldIndex);
                    }

                    break;
                case OrderingMode.BRING_ONESTEP_FORWARD:
                    {
                        // ** called collection models function - Bring one-step forward        
                        this.collectionOfAreas.BringOneStepForward(this.mapAreaOldIndex);
                    }

                    break;
                case OrderingMode.SEND_ONESTEP_BACKWARD:
                    {
                        // ** called collection models function - Send one-step backward        
                        this.collectionOfAreas.SendOneStepBackward(this.mapAreaOldIndex);
                    }

                    break;
                case OrderingMode.SEND_TO_BACK:
                    {
                        // ** called collection models function - Send to back        
                        this.collectionOfAreas.SendAreaToBack(this.mapAreaOldIndex);
                    }

                    break;
            }
        }

        /// <summary>
        /// UndoCommand method for OrderingCommand
        /// </summary>
        public override void UndoCommand()
        {
            switch (this.orderMode)
            {
                case OrderingMode.BRING_TO_FRONT:
                    {
                        // ** called collection models function either to bring to font       
                        this.collectionOfAreas.UndoBringAreaToFront(this.mapAreaOldIndex);
                    }

                    break;
                case OrderingMode.BRING_ONESTEP_FORWARD:
                    {
                        // ** called collection models function - Bring one-step forward        
                        this.collectionOfAreas.UndoBringOneStepForward(this.mapAreaOldIndex);
                    }

                    break;
                case OrderingMode.SEND_ONESTEP_BACKWARD:
                    {
                        // ** called collection models function - Send one-step backward        
                        this.collectionOfAreas.UndoSendOneStepBackward(this.mapAreaOldIndex);
                    }

                    break;
                case OrderingMode.SEND_TO_BACK:
                    {
                        // ** called collection models function - Send to back        
                        this.collectionOfAreas.UndoSendAreaToBack(this.mapAreaOldIndex);
                    }

                    break;
            }
        }
    }
}
