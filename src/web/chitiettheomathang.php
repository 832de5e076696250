<!DOCTYPE html>
<html><head><meta charset="utf-8"><meta name="viewport" content="width=device-width, initial-scale=1">
<title>Chi tiết theo mặt hàng</title><link rel="stylesheet" href="cache?css=site"><script src="cache?script=site"></script></head>
<body>
<h1>Chi tiết theo mặt hàng</h1>
<table>
<tr><td>Số lượng</td><td>[TONGSOLUONG]</td></tr>
<tr><td>Tiền nhập</td><td>[TIENNHAP]</td></tr>
<tr><td>Tiền bán</td><td>[TIENBAN]</td></tr>
<tr><td>Giảm giá</td><td>[GIAMGIA]</td></tr>
<tr><td>Phí dịch vụ</td><td>[PHIDICHVU]</td></tr>
<tr><td>Lãi</td><td>[TONGLAI]</td></tr>
<tr><td>Tỉ lệ lãi</td><td>[TILELAI]</td></tr>
</table>
<div>[DATA]</div>
<p><a href="main">Trang chính</a></p>
</body></html>
