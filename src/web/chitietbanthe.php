<!DOCTYPE html>
<html><head><meta charset="utf-8"><meta name="viewport" content="width=device-width, initial-scale=1">
<title>Chi tiết bán thẻ</title><link rel="stylesheet" href="cache?css=site"><script src="cache?script=site"></script></head>
<body>
<h1>Chi tiết bán thẻ</h1>
<table>
<tr><td>Tổng cộng</td><td>[TONGCONG]</td></tr>
</table>
<div>[DATA]</div>
<p><a href="main">Trang chính</a></p>
</body></html>
