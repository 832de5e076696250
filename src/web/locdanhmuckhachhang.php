<!DOCTYPE html>
<html><head><meta charset="utf-8"><meta name="viewport" content="width=device-width, initial-scale=1">
<title>Danh mục khách hàng</title><link rel="stylesheet" href="cache?css=site"><script src="cache?script=site"></script></head>
<body>
<h1>Danh mục khách hàng</h1>
<form action="danhmuckhachhang" method="get">
<p>Loại thẻ <select name="loaithe"><option value="">Tất cả</option>[LOAITHE]</select></p>
<p>Trạng thái <select name="trangthai"><option value="">Tất cả</option>[TRANGTHAI]</select></p>
<p><input type="submit" value="Xem"></p>
</form>
<p><a href="main">Trang chính</a></p>
</body></html>
