function openBill(id) {
    location.href = 'donhang?id=' + encodeURIComponent(id);
}
