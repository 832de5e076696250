<!DOCTYPE html>
<html><head><meta charset="utf-8"><meta name="viewport" content="width=device-width, initial-scale=1">
<title>Báo cáo</title><link rel="stylesheet" href="cache?css=site"><script src="cache?script=site"></script></head>
<body>
<h1>Báo cáo</h1>
<ul>
<li><a href="trangthai">Trạng thái bàn</a></li>
<li><a href="locdathang">Đặt bàn</a></li>
<li><a href="locchitiettheomathang">Chi tiết theo mặt hàng</a></li>
<li><a href="locthuchi">Thu chi</a></li>
<li><a href="tonghopcongnoncc">Công nợ nhà cung cấp</a></li>
<li><a href="loctonghopthe">Tổng hợp thẻ</a></li>
<li><a href="locdoanhthutheoloaithe">Doanh thu theo loại thẻ</a></li>
<li><a href="locdoanhthutheohinhthuc">Doanh thu theo hình thức</a></li>
<li><a href="locchitietbanthe">Chi tiết bán thẻ</a></li>
<li><a href="locthesaphethan">Thẻ sắp hết hạn</a></li>
<li><a href="thebaoluu">Thẻ bảo lưu</a></li>
<li><a href="locdanhmuckhachhang">Danh mục khách hàng</a></li>
</ul>
</body></html>
