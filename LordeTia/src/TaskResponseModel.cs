/*
 * Result of a task: a success flag, an optional message, and whether a failure came from the
 * network.
 */
namespace LordeTia
{
    public class TaskResponseModel
    {
        public bool isSuccessful { get; set; }
        public string message { get; set; }
        public bool isNetworkError { get; set; }

        /// <summary>
        /// For example, new TaskResponseModel(false, true) is a network failure with a null
        /// message.
        /// </summary>
        public TaskResponseModel(bool isSuccessful, bool isNetworkError = false, string message = null)
        {
            this.isSuccessful = isSuccessful;
            this.isNetworkError = isNetworkError;
            this.message = message;
        }
    }
}
