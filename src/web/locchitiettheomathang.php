<!DOCTYPE html>
<html><head><meta charset="utf-8"><meta name="viewport" content="width=device-width, initial-scale=1">
<title>Chi tiết theo mặt hàng</title><link rel="stylesheet" href="cache?css=site"><script src="cache?script=site"></script></head>
<body>
<h1>Chi tiết theo mặt hàng</h1>
<form action="chitiettheomathang" method="get">
<p>Từ ngày <input name="fromDay" value="[NGAY]" size="2">/<input name="fromMonth" value="[THANG]" size="2">/<input name="fromYear" value="[NAM]" size="4"></p>
<p>Đến ngày <input name="toDay" value="[NGAY]" size="2">/<input name="toMonth" value="[THANG]" size="2">/<input name="toYear" value="[NAM]" size="4"></p>
<p>Nhóm hàng <select name="nhom"><option value="">Tất cả</option>[NHOMHANG]</select></p>
<p>Lãi theo <select name="laitheo"><option value="">Giá vốn</option><option value="GIANHAP">Giá nhập</option></select></p>
<p><input type="submit" value="Xem"></p>
</form>
<p><a href="main">Trang chính</a></p>
</body></html>
