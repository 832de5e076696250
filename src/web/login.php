<!DOCTYPE html>
<html><head><meta charset="utf-8"><meta name="viewport" content="width=device-width, initial-scale=1">
<title>Đăng nhập</title><link rel="stylesheet" href="cache?css=site"><script src="cache?script=site"></script></head>
<body>
<h1>Đăng nhập</h1>
<p>[MESSAGE]</p>
<form action="login" method="post">
<p>Tên <input name="user"></p>
<p>Mật khẩu <input name="password" type="password"></p>
<p><input type="submit" value="Đăng nhập"></p>
</form>
<p><a href="main">Trang chính</a></p>
</body></html>
