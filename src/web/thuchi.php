<!DOCTYPE html>
<html><head><meta charset="utf-8"><meta name="viewport" content="width=device-width, initial-scale=1">
<title>Thu chi</title><link rel="stylesheet" href="cache?css=site"><script src="cache?script=site"></script></head>
<body>
<h1>Thu chi</h1>
<table>
<tr><td>Thu đơn hàng</td><td>[THUDONHANG]</td></tr>
<tr><td>Tiền mặt</td><td>[TIENMAT]</td></tr>
<tr><td>Tiền thẻ</td><td>[TIENTHE]</td></tr>
<tr><td>Ngân hàng</td><td>[NGANHANG]</td></tr>
<tr><td>Thu chi</td><td>[TONGTHUCHI]</td></tr>
<tr><td>Tổng</td><td>[TONG]</td></tr>
<tr><td>Tổng tiền mặt</td><td>[TONGTIENMAT]</td></tr>
</table>
<h2>Phiếu thu</h2>
<ul>[THUCHITIET]</ul>
<h2>Phiếu chi</h2>
<ul>[CHICHITIET]</ul>
<p><a href="main">Trang chính</a></p>
</body></html>
