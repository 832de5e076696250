<!DOCTYPE html>
<html><head><meta charset="utf-8"><meta name="viewport" content="width=device-width, initial-scale=1">
<title>Đặt bàn</title><link rel="stylesheet" href="cache?css=site"><script src="cache?script=site"></script></head>
<body>
<h1>Đặt bàn</h1>
<form action="dathang" method="get">
<p>Ngày <input name="fromDay" value="[NGAY]" size="2">/<input name="fromMonth" value="[THANG]" size="2">/<input name="fromYear" value="[NAM]" size="4"></p>
<p>Bàn <select name="ban"><option value="">Tất cả</option>[BAN]</select></p>
<p><input type="submit" value="Xem"></p>
</form>
<p><a href="main">Trang chính</a></p>
</body></html>
