// Sign-up pages: asks CheckUserName, beside the form's Save, whether the typed name is taken.
function checkName(form) {
    fetch(form.action.replace(/Save$/, 'CheckUserName') + '?userName=' + encodeURIComponent(form.fname.value + ' ' + form.lname.value))
        .then(function (r) { return r.json(); })
        .then(function (taken) { document.getElementById('taken').textContent = taken ? 'This name is taken' : ''; });
}
