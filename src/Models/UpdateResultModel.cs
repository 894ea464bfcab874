using System.Text.Json;

namespace NorroRio.Models
{
    /// <summary>
    /// The answer of the update check: what the server said and its JSON body (default when there
    /// is none).
    /// </summary>
    public class UpdateResultModel
    {
        public enum Results
        {
            ServerNotAvailable,
            ServerProblem,
            ServerResult_NoUpdateAvailable,
            ServerResult_UpdateOptional,
            ServerResult_UpdateMandatory
        }

        public Results Result { get; }
        public JsonElement Content { get; }

        public UpdateResultModel(Results result, JsonElement content)
        {
            Result = result;
            Content = content;
        }
    }
}
