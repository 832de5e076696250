<!DOCTYPE html>
<html><head><meta charset="utf-8"><meta name="viewport" content="width=device-width, initial-scale=1">
<title>Thẻ sắp hết hạn</title><link rel="stylesheet" href="cache?css=site"><script src="cache?script=site"></script></head>
<body>
<h1>Thẻ sắp hết hạn</h1>
<div>[DATA]</div>
<p><a href="main">Trang chính</a></p>
</body></html>
