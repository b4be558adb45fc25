/*
 * Lets Json.NET read a TimeValue either in its own serialized form or as a TimeSpan, which becomes
 * a TimeValue holding the TimeSpan's total seconds. Writing hands a TimeValue or null to the
 * serializer and writes nothing for any other value.
 */
using System;
using Newtonsoft.Json;

namespace Zensatro.Shared.BelmeRel
{
    public class JsonTimespanToTimeValueConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(TimeValue);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            Exception exception = null;
            // Any failure of the TimeValue form is ignored here so that the TimeSpan form is tried
            // next.
            try
            {
                var timevalue = serializer.Deserialize<TimeValue>(reader);
                return timevalue;
            }
            catch
            {}

            try
            {
                var timespan = serializer.Deserialize<TimeSpan>(reader);
                // Example: a TimeSpan of 1 minute 30 seconds gives TotalSeconds 90, so the result
                // is TimeValue(90m).
                var calcvalue = timespan.TotalSeconds;
                return new TimeValue((decimal)calcvalue);
            }
            catch (Exception e)
            {
                exception = e;
            }

            // Only the exception from the TimeSpan attempt reaches the caller; rethrowing it this
            // way resets its stack trace.
            if (exception != null)
            {
                throw exception;
            }
            return null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is TimeValue timeValue)
            {
                serializer.Serialize(writer, timeValue);
            }
            else if(value == null)
            {
                serializer.Serialize(writer,value);
            }
        }
    }
}
