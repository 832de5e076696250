<!DOCTYPE html>
<html><head><meta charset="utf-8"><meta name="viewport" content="width=device-width, initial-scale=1">
<title>Tồn kho [MATHANG]</title><link rel="stylesheet" href="cache?css=site"><script src="cache?script=site"></script></head>
<body>
<h1>Tồn kho [MATHANG]</h1>
<table>
<tr><td>Tồn</td><td>[TON]</td></tr>
</table>
<ul>[DATA]</ul>
<p><a href="main">Trang chính</a></p>
</body></html>
