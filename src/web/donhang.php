<!DOCTYPE html>
<html><head><meta charset="utf-8"><meta name="viewport" content="width=device-width, initial-scale=1">
<title>Đơn hàng</title><link rel="stylesheet" href="cache?css=site"><script src="cache?script=site"></script></head>
<body>
<h1>Đơn hàng</h1>
<table>
<tr><td>Số</td><td>[SO]</td></tr>
<tr><td>Ngày</td><td>[NGAY]</td></tr>
<tr><td>Bàn</td><td>[BAN]</td></tr>
<tr><td>Mã thẻ</td><td>[MATHE]</td></tr>
<tr><td>Khách hàng</td><td>[KHACHHANG]</td></tr>
<tr><td>Thu ngân</td><td>[THUNGAN]</td></tr>
<tr><td>Thu ngân tạo</td><td>[THUNGANTAO]</td></tr>
<tr><td>Nhân viên</td><td>[NHANVIEN]</td></tr>
<tr><td>Bắt đầu</td><td>[BATDAU]</td></tr>
<tr><td>Kết thúc</td><td>[KETTHUC]</td></tr>
<tr><td>Tiền giờ</td><td>[TIENBAN]</td></tr>
<tr><td>Tiền đồ</td><td>[TIENNUOC]</td></tr>
<tr><td>Tiền hàng</td><td>[TIENHANG]</td></tr>
<tr><td>Phí dịch vụ</td><td>[PHIDICHVU]</td></tr>
<tr><td>Giảm giá</td><td>[GIAMGIA]</td></tr>
<tr><td>Tổng cộng</td><td>[TONGCONG]</td></tr>
</table>
<ul>[CHITIET]</ul>
<p><a href="main">Trang chính</a></p>
</body></html>
