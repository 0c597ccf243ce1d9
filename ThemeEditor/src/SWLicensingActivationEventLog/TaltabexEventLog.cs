namespace SWLicensingActivationEventLog
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Defines the Eventlog class
    /// </summary>
    public class EventLog
    {
        /// <summary>
        /// Gets or sets the accessor eventlog class
        /// </summary>
        public Event[] Events { get; set; }

        /// <summary>
        /// Getting the last error message
        /// </summary>
        /// <returns>Returning the string</returns>
        public string GetLastErrorMessage()
        {
            string strReturnErrMsg = string.Empty;
            int i;
            // Every event is scanned, and each later error overwrites the earlier one, so the last
            // error in array order wins. With no errors the result is an empty string.
            for (i = 0; i < this.Events.Length; i++)
            {
                // The type match ignores case, so "Error" and "ERROR" count as well.
                if (string.Compare(this.Events[i].Type, "error", true) == 0)
                {
                    strReturnErrMsg = this.Events[i].Message;
                }
            }

            return strReturnErrMsg;
        }

        /// <summary>
        /// Getting the activated features details
        /// </summary>
        /// <returns>Returning a list of features</returns>
        public Feature[] GetActivatedFeatures()
        {
            List<Feature> arrFeature = new List<Feature>();
            int i;
            for (i = 0; i < this.Events.Length; i++)
            {
                // Only info events from the showlic source are parsed, and both checks ignore
                // case.
                if (string.Compare(this.Events[i].Type, "info", true) == 0 && string.Compare(this.Events[i].Source, "showlic", true) == 0)
                {
                    // The message must be comma-separated with at least three fields, in the order
                    // name, expiration and maintenance end date. Fields past the third are
                    // ignored, and shorter messages are skipped.
                    string[] arrInfo = this.Events[i].Message.Split(new char[] { ',' });
                    if (arrInfo.Length >= 3)
                    {
                        arrFeature.Add(new Feature(arrInfo[0], arrInfo[1], arrInfo[2]));
                    }
                }
            }

            return arrFeature.ToArray();
        }
    }

    /// <summary>
    /// Defines the Event class
    /// </summary>
    public class Event
    {
        /// <summary>
        /// Gets or sets the accessor timestamp
        /// </summary>
        public string TimeStamp { get; set; }

        /// <summary>
        /// Gets or sets the accessor module name
        /// </summary>
        public string ModuleName { get; set; }

        /// <summary>
        /// Gets or sets the accessor type
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the accessor source
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// Gets or sets the accessor message
        /// </summary>
        public string Message { get; set; }
    }

    /// <summary>
    /// Defines the Feature class
    /// </summary>
    public class Feature
    {
        /// <summary>
        /// Initializes a new instance of the Feature class
        /// </summary>
        /// <param name="name">Gets the name</param>
        /// <param name="expiration">Gets the expiration</param>
        /// <param name="maintenanceenddate">Gets the maintenance end date</param>
        public Feature(string name, string expiration, string maintenanceenddate)
        {
            this.Name = name;
            this.Expiration = expiration;
            this.MainteanceEndDate = maintenanceenddate;
        }

        /// <summary>
        /// Gets name accessor
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets element expiration date
        /// </summary>
        public string Expiration { get; private set; }

        /// <summary>
        /// Gets the maintenance end date
        /// </summary>
        public string MainteanceEndDate { get; private set; }
    }
}
