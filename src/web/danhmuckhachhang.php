<!DOCTYPE html>
<html><head><meta charset="utf-8"><meta name="viewport" content="width=device-width, initial-scale=1">
<title>Danh mục khách hàng</title><link rel="stylesheet" href="cache?css=site"><script src="cache?script=site"></script></head>
<body>
<h1>Danh mục khách hàng</h1>
<div>[DATA]</div>
<p><a href="main">Trang chính</a></p>
</body></html>
