namespace eController.WebUI.Utility.WebLoader {
    /// <summary>
    /// Represents the type of content used for loading assets in the web application.
    /// </summary>
    public enum ContentType {
        /// <summary>
        /// A URL pointing to a JavaScript file.
        /// </summary>
        ScriptUrl,

        /// <summary>
        /// Inline JavaScript code.
        /// </summary>
        ScriptCode,

        /// <summary>
        /// Inline ES module JavaScript code.
        /// </summary>
        ScriptCodeEsm,

        /// <summary>
        /// A URL pointing to a CSS file.
        /// </summary>
        CssUrl,

        /// <summary>
        /// Inline CSS code.
        /// </summary>
        CssCode
    }
}
