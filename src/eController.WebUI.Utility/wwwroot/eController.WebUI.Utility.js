// The page side of the JS/CSS loader: JsLoadService calls loadContent(data, type) and RunJsCode
// calls runJsCode(code). The type numbers follow ContentType:
// 0 ScriptUrl, 1 ScriptCode, 2 ScriptCodeEsm, 3 CssUrl, 4 CssCode.
(() => {
    const loaded = new Set();

    // Resolves true once the content is in the page, false for data already loaded; a URL that
    // fails to load rejects and may be tried again.
    window.loadContent = (data, type) => {
        if (loaded.has(data))
            return Promise.resolve(false);

        let element;
        switch (type) {
            case 0:
                element = document.createElement('script');
                element.src = data;
                break;
            case 1:
            case 2:
                element = document.createElement('script');
                if (type === 2)
                    element.type = 'module';
                element.textContent = data;
                break;
            case 3:
                element = document.createElement('link');
                element.rel = 'stylesheet';
                element.href = data;
                break;
            case 4:
                element = document.createElement('style');
                element.textContent = data;
                break;
            default:
                return Promise.reject(new Error(`Unknown content type ${type}`));
        }

        loaded.add(data);
        const isUrl = type === 0 || type === 3;
        return new Promise((resolve, reject) => {
            if (isUrl) {
                element.onload = () => resolve(true);
                element.onerror = () => {
                    loaded.delete(data);
                    element.remove();
                    reject(new Error(`Failed to load ${data}`));
                };
            }
            document.head.appendChild(element);
            if (!isUrl)
                resolve(true);
        });
    };

    // Runs the code in the global scope and returns the value of its last expression.
    window.runJsCode = code => (0, eval)(code);
})();
