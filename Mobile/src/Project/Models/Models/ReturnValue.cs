using Newtonsoft.Json;

namespace Project.Models.Models
{
    /// <summary>
    /// Result of a backend call without a value; a Status above zero is success.
    /// </summary>
    public class ReturnValue
    {
        public int Status { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// Result of a backend call carrying a value.
    /// </summary>
    public class ReturnValue<T>
    {
        public ReturnValue()
        {
        }

        /// <summary>
        /// Wraps what a modal page closed with: a T is the value, another ReturnValue&lt;T&gt; is copied.
        /// </summary>
        public ReturnValue(object response)
        {
            if (response is T value)
            {
                Value = value;
            }
            else if (response is ReturnValue<T> other)
            {
                StatusCode = other.StatusCode;
                ResultDescription = other.ResultDescription;
                Value = other.Value;
            }
        }

        public int StatusCode { get; set; }
        public string ResultDescription { get; set; }
        public T Value { get; set; }

        /// <summary>
        /// The carried value (the name the linked-account rows read).
        /// </summary>
        [JsonIgnore]
        public T response => Value;
    }
}
