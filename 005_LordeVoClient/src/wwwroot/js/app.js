// Globals that Program.Main and the pages call by name through IJSRuntime.

// Program.Main awaits blazorCulture.get before the first render; a missing or empty value makes
// it keep the browser's culture.
window.blazorCulture = {
    get: () => window.localStorage.getItem('BlazorCulture')
};

// Signs the browser itself in with the password the page has just accepted, so requests the
// browser makes on its own (video sources, download links) carry the session cookie. Resolves to
// whether the server accepted it.
window.authSessionBridge = {
    login: async (password) => {
        const response = await fetch('api/auth/login', {
            method: 'POST',
            credentials: 'same-origin',
            headers: { 'Content-Type': 'application/json' },
            body: JSON.stringify({ password: password })
        });
        return response.ok;
    }
};
