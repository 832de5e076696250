<!DOCTYPE html>
<html><head><meta charset="utf-8"><meta name="viewport" content="width=device-width, initial-scale=1">
<title>Danh mục hàng hóa</title><link rel="stylesheet" href="cache?css=site"><script src="cache?script=site"></script></head>
<body>
<h1>Danh mục hàng hóa</h1>
<form action="danhmuchanghoa" method="get">
<p>Nhóm hàng <select name="nhom"><option value="">Tất cả</option>[NHOMHANG]</select></p>
<p><input type="submit" value="Xem"></p>
</form>
<p><a href="main">Trang chính</a></p>
</body></html>
