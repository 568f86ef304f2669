/*
 * Reads nullable DateTimeOffset values that arrive in JSON as objects with DateTime and
 * OffsetMinutes fields; writing them is not supported.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace IpPbx.RemoteAdminConnector.Domain
{
    public class DateTimeOffsetConverter : JavaScriptConverter
    {
        private readonly List<Type> supportedTypes;

        public DateTimeOffsetConverter()
        {
            // Only DateTimeOffset? is listed, so plain DateTimeOffset members are not routed to
            // this converter.
            supportedTypes = new List<Type>
            {
                typeof(DateTimeOffset?),
            };
        }

        /// <summary>
        /// A missing key or a value of the wrong type gives null instead of throwing, so a
        /// malformed field just leaves the property empty.
        /// </summary>
        public override object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
        {
            if (dictionary == null)
            {
                return null;
            }

            if (!dictionary.ContainsKey("DateTime"))
            {
                return null;
            }

            if (!dictionary.ContainsKey("OffsetMinutes"))
            {
                return null;
            }

            if (!(dictionary["DateTime"] is DateTime))
            {
                return null;
            }

            if (!(dictionary["OffsetMinutes"] is int))
            {

                return null;
            }

            // Example: DateTime 12:00 with OffsetMinutes 120 yields 14:00 +02:00, which is the
            // same instant shown two hours ahead.
            var dateTime = (DateTime) dictionary["DateTime"];

            // DateTime is the UTC instant; OffsetMinutes gives the zone it is shown in.
            return new DateTimeOffset(dateTime, TimeSpan.Zero).ToOffset(TimeSpan.FromMinutes((int) dictionary["OffsetMinutes"]));
        }

        public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override IEnumerable<Type> SupportedTypes => supportedTypes;
    }
}
