// Confirmations that the delete buttons and images call.
function confirmDelete(message, url) {
    if (confirm(message)) {
        document.location = url;
    }
    return false;
}

function confirmDeleteForm(message, url, formName) {
    if (confirm(message)) {
        $('#' + formName).attr('action', url);
        $('#' + formName).submit();
    }
    return false;
}
