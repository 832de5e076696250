<!DOCTYPE html>
<html><head><meta charset="utf-8"><meta name="viewport" content="width=device-width, initial-scale=1">
<title>Tổng hợp thẻ</title><link rel="stylesheet" href="cache?css=site"><script src="cache?script=site"></script></head>
<body>
<h1>Tổng hợp thẻ</h1>
<form action="tonghopthe" method="get">
<p>Từ ngày <input name="fromDay" value="[NGAY]" size="2">/<input name="fromMonth" value="[THANG]" size="2">/<input name="fromYear" value="[NAM]" size="4"></p>
<p>Đến ngày <input name="toDay" value="[NGAY]" size="2">/<input name="toMonth" value="[THANG]" size="2">/<input name="toYear" value="[NAM]" size="4"></p>
<p><input type="submit" value="Xem"></p>
</form>
<p><a href="main">Trang chính</a></p>
</body></html>
