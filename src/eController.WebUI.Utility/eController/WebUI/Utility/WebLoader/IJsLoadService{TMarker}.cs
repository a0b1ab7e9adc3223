using System.Threading.Tasks;

namespace eController.WebUI.Utility.WebLoader {
    /// <summary>
    /// Interface for a service that loads JavaScript and CSS content into a web application.
    /// </summary>
    public interface IJsLoadService {
        /// <summary>
        /// Asynchronously loads JavaScript or CSS content into the Web App.
        /// </summary>
        /// <param name="data">The code-/path-/url-data to be loaded.</param>
        /// <param name="type">The content type of the data.</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        Task LoadContentAsync(string data, ContentType type);

        /// <summary>
        /// Takes the same data and content type as LoadContentAsync; this interface does not
        /// specify how the raw variant treats the data, so the implementing class decides.
        /// </summary>
        Task LoadContentRawAsync(string data, ContentType type);
    }
}
