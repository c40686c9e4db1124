namespace Zaldetor.CosmosDB.Extensions
{
    /// <summary>
    /// Helpers the container services apply to the documents they store.
    /// </summary>
    public static class ModelExtensions
    {
        /// <summary>
        /// Seconds since 1970-01-01 UTC.
        /// </summary>
        public static long ToUnixTimestamp(this DateTime dateTime)
        {
            return new DateTimeOffset(dateTime.ToUniversalTime()).ToUnixTimeSeconds();
        }

        /// <summary>
        /// Trims every public, settable string property of the object itself; nested objects are
        /// left as they are.
        /// </summary>
        public static void SetTrim<T>(this T item)
        {
            if (item == null) return;

            foreach (var property in item.GetType().GetProperties())
            {
                if (property.PropertyType == typeof(string) && property.CanRead && property.CanWrite
                    && property.GetIndexParameters().Length == 0 && property.GetValue(item) is string value)
                {
                    property.SetValue(item, value.Trim());
                }
            }
        }
    }
}
