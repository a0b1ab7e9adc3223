document.getElementById('scripted').textContent = 'Set by the loaded script';
