using System;
using Xunit;
using static WebProcessor.Tests.Behind;

namespace WebProcessor.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// Fixed day in March 2026, so every seeded row falls inside the March range below and
        /// outside the default of today.
        /// </summary>
        static readonly DateTime March10 = new DateTime(2026, 3, 10);
        const string March = "fromDay=1&fromMonth=3&fromYear=2026&toDay=31&toMonth=3&toYear=2026";

        [Fact]
        public void TrangThaiListsTheTablesOfEachAreaWithTheirOpenBill()
        {
            Clear("DKHUVUC", "DBAN", "TDONHANG");
            Insert("DKHUVUC", "ID,NAME,IMAGE,STATUS", "k1", "Floor 1", "ban", 30, "k2", "Floor 2", "vip", 30);
            Insert("DBAN", "ID,NAME,DKHUVUCID,STATUS", "b1", "Table 1", "k1", 30, "b2", "Table 2", "k1", 30, "b3", "Table 3", "k2", 30);
            Insert("TDONHANG", "ID,BATDAU,STATUS,DATHANHTOAN,DBANID,TONGCONG", "d1", March10.AddHours(9).AddMinutes(5), 30, 0, "b1", 150000m,
                "d0", March10, 30, 30, "b2", 1m);
            // Utils.Module is static, so each test sets it before rendering rather than relying on
            // the order tests run in.
            Utils.Module = MODULE.Billiards;
            string page = Get("trangthai");
            // d0 on Table 2 is paid (DATHANHTOAN 30), so only Table 1 gets an openBill link and
            // the normal image; minutes are not padded, so 9:05 renders as "9:5".
            InOrder(page, "Floor 1", "openBill(&#39;d1&#39;)", "img/normal/ban.png", "Table 1", "Tổng 150,000", "Bắt đầu 9:5", "img/disabled/ban.png", "Table 2", "Floor 2", "img/disabled/vip.png", "Table 3");
        }

        [Fact]
        public void TrangThaiOfPatinListsTheOpenBillsOfEachPriceList()
        {
            Clear("DBANGGIA", "DTHE", "TDONHANG");
            Insert("DBANGGIA", "ID,NAME,STATUS,SORTORDER", "g1", "Day", 30, 2, "g2", "Night", 30, 1);
            Insert("DTHE", "ID,NOTE", "t1", "Card 01");
            Insert("TDONHANG", "ID,SO,DBANGGIAID,DTHEID,BATDAU,TONGCONG,TIENBAN,TIENNUOC,TONGCONGGIAMGIA,DATHANHTOAN", "p1", 7, "g1", "t1", March10.AddHours(14), 80000m, 50000m, 30000m, 5000m, 0,
                "p2", 8, "g2", null, March10, 10000m, 10000m, 0m, 0m, null, "p3", 9, "g2", null, March10, 1m, 1m, 0m, 0m, 30);
            Utils.Module = MODULE.Patin;
            string page = Get("trangthai");
            // Night precedes Day because lists follow SORTORDER (1 before 2), not insertion order;
            // p2 has no card, so its card code renders empty.
            InOrder(page, "Night", "openBill('p2')", "Số 8, Mã thẻ: <", "Day", "openBill('p1')", "Số 7, Mã thẻ: Card 01", "Tổng 80,000", "14:0", "50,000", "30,000", "5,000");
            Assert.DoesNotContain("p3", page);
        }

        static void Bill()
        {
            // Keeps user "1", which the bill rows below reference, and drops any users left by
            // other tests.
            Execute("DELETE FROM SUSER WHERE ID <> @P0", "1");
            Clear("DKHACHHANG", "DBAN", "DTHE", "DMATHANG", "DDONVITINH", "TDONHANG", "TDONHANGCHITIET");
            Insert("SUSER", "ID,NAME", "u2", "Lan");
            Insert("DKHACHHANG", "ID,NAME", "kh1", "Minh");
            Insert("DBAN", "ID,NAME", "b1", "Table 1");
            Insert("DTHE", "ID,NOTE", "t1", "Card 01");
            Insert("DDONVITINH", "ID,NAME", "dv1", "cup");
            Insert("DMATHANG", "ID,NAME,DDONVITINHID", "m1", "Coffee", "dv1", "m2", "Tea", "dv1");
            Insert("TDONHANG", "ID,SO,NGAY,USERCREATEDID,USERTHANHTOANID,DKHACHHANGID,DBANID,DTHEID,BATDAU,TIENNUOC,TIENBAN,TONGCONGGIAMGIA,TONGCONG,PHIDICHVU,TIENHANG,TONGGIAMGIA,TENKHACH",
                "d1", 12, March10, "u2", "1", "kh1", "b1", "t1", March10.AddHours(9), 40000m, 60000m, 5000m, 95000m, 7000m, 100000m, 3000m, "Walk-in");
            // The d2 line belongs to another bill and must not leak into d1's page.
            Insert("TDONHANGCHITIET", "TDONHANGID,DMATHANGID,SOLUONG,SLXUAT,SLNHAP,DONGIA,THANHTIEN", "d1", "m1", 2m, 3m, 1m, 20000m, 40000m,
                "d1", "m2", 1.5m, 2m, null, 10000m, 15000m, "d2", "m1", 9m, 9m, 0m, 1m, 9m);
        }

        [Fact]
        public void DonHangShowsTheBillAndItsLines()
        {
            Bill();
            Utils.Module = MODULE.Billiards;
            string page = Get("donhang?id=d1");
            // "2 cup x 20,000" and "1.5 cup x 10,000" come from SOLUONG and DONGIA, with the unit
            // name joined through DDONVITINH.
            foreach (string value in new[] { "<td>12</td>", "10/03/2026", "<td>Table 1</td>", "<td>admin</td>", "<td>Minh</td>", "<td>Lan</td>",
                "09:00", "<td>chưa</td>", "40,000", "60,000", "<td>5,000</td>", "95,000", "<h3>Coffee</h3>", "2 cup x 20,000", "1.5 cup x 10,000", "15,000" })
                Assert.Contains(value, page);
            Assert.DoesNotContain("9 cup", page);
            Assert.Contains("Record không tồn tại", Get("donhang?id=none"));
        }

        [Fact]
        public void DonHangFollowsTheModule()
        {
            Bill();
            Func<MODULE, string> bill = module =>
            {
                Utils.Module = module;
                string page = Get("donhang?id=d1");
                // No module may leave a template placeholder unreplaced.
                Assert.DoesNotMatch(Utils.Placeholder, page);
                return page;
            };
            // Each module shows a different set of bill fields: Coffee adds PHIDICHVU 7,000, Patin
            // shows the card and hides the table, Shop shows TIENHANG 100,000 without the start
            // time, NewSM shows the walk-in name and TONGGIAMGIA 3,000 but not the bill number.
            Assert.DoesNotContain("Mã thẻ", bill(MODULE.Billiards));
            Assert.Contains("<td>7,000</td>", bill(MODULE.Coffee));
            string page = bill(MODULE.Patin);
            Assert.Contains("<td>Card 01</td>", page);
            Assert.DoesNotContain("Bàn", page);
            page = bill(MODULE.Shop);
            Assert.Contains("<td>100,000</td>", page);
            Assert.Contains("2 cup x 20,000", page);
            Assert.DoesNotContain("09:00", page);
            page = bill(MODULE.NewSM);
            InOrder(page, "Walk-in", "Thu ngân</td><td>Lan<", "<td>3,000</td>");
            Assert.DoesNotContain("<td>12</td>", page);
            // Restores the default so later tests see Billiards.
            Utils.Module = MODULE.Billiards;
        }

        [Fact]
        public void DatHangListsTheBookingsOfTheDayByTable()
        {
            Clear("DBAN", "TDATHANG");
            Insert("DBAN", "ID,NAME,STATUS,DKHUVUCID", "b1", "Table 1", 30, "k1", "b2", "Table 2", 30, "k2", "b3", "Table 3", 30, "k3");
            Insert("TDATHANG", "ID,DBANID,NGUOIDAT,NGAYSUDUNG,GIOSUDUNG,DENGIO", "h1", "b1", "Anh A", March10, March10.AddHours(18), March10.AddHours(19.5),
                "h2", "b1", "Chi B", March10, March10.AddHours(8).AddMinutes(5), March10.AddHours(9), "h3", "b2", "Co C", March10, March10.AddHours(10), March10.AddHours(11),
                "h4", "b3", "Other day", March10.AddDays(1), March10, March10);
            string page = Get("dathang?fromDay=10&fromMonth=3&fromYear=2026");
            // Bookings are grouped by table and sorted by start time inside each table, so Chi B
            // (08:05) precedes Anh A (18:00) despite being inserted later; h4 is on another day,
            // so Table 3 has nothing and is left out.
            InOrder(page, "Table 1, Đã đặt: 2", "Chi B", "08:05-09:00", "Anh A", "18:00-19:30", "Table 2, Đã đặt: 1");
            Assert.DoesNotContain("Table 3", page);
            page = Get("dathang?fromDay=10&fromMonth=3&fromYear=2026&ban=b2");
            Assert.Contains("Co C", page);
            Assert.DoesNotContain("Table 1", page);
        }

        static void Sales()
        {
            Clear("DNHOMMATHANG", "DMATHANG", "DDONVITINH", "TDONHANG", "TDONHANGCHITIET");
            Insert("DNHOMMATHANG", "ID,NAME,STATUS", "n1", "Drinks", 30, "n2", "Cakes", 30);
            Insert("DMATHANG", "ID,NAME,DNHOMMATHANGID,GIANHAP", "m1", "Coffee", "n1", 12000m, "m2", "Tea", "n1", 7000m, "m3", "Bun", "n2", 20000m);
            // o1 is paid, o2 is unpaid, and o3 falls in April, so the March range treats each
            // differently.
            Insert("TDONHANG", "ID,NGAY,STATUS,DATHANHTOAN,LOAIPHIEU,TONGCONGGIAMGIA,TONGGIAMGIA,PHIDICHVU", "o1", March10, 30, 30, 0, 10000m, 4000m, 500m,
                "o2", March10, 30, 0, 0, 1000m, 0m, 0m, "o3", March10.AddMonths(1), 30, 30, 0, 99m, 99m, 0m);
            string columns = "TDONHANGID,DMATHANGID,TENHANG,SOLUONG,SLXUAT,SLNHAP,DONGIA,GIAVON,GIAMGIA,THANHTIEN";
            Insert("TDONHANGCHITIET", columns, "o1", "m1", "Coffee", 2m, 2m, 0m, 25000m, 10000m, 10m, 50000m, "o1", "m2", "Tea", 4m, 5m, 1m, 10000m, 6000m, 0m, 40000m,
                "o1", "m3", "Bun", 1m, 1m, null, 30000m, 20000m, null, 30000m, "o2", "m1", "Coffee", 5m, 5m, 0m, 25000m, 10000m, 10m, 125000m,
                "o3", "m1", "Coffee", 1m, 1m, 0m, 1m, 1m, 0m, 1m);
        }

        [Fact]
        public void ChiTietTheoMatHangSumsTheSalesOfEachGroup()
        {
            Sales();
            Utils.Module = MODULE.Billiards;
            string page = Get("chitiettheomathang?" + March);
            // Group margin is profit over cost: Drinks sell 50,000 + 40,000 = 90,000 against
            // 20,000 + 24,000 = 44,000, giving 46,000 / 44,000, which floors to 104%.
            InOrder(page, "Cakes<br> SL: 1, GT nhập: 20,000, GT bán: 30,000, Lãi: 50%", "Drinks<br> SL: 6, GT nhập: 44,000, GT bán: 90,000, Lãi: 104%");
            // Line margin is profit over sales instead: Coffee (50,000 - 20,000) / 50,000 = 60%.
            InOrder(page, "Coffee</h3><span class=\"ui-li-count\">Số lượng 2", "10,000", "20,000", "25,000", "50,000", "30,000", "60%");
            // Quantity 7 counts only o1's lines, yet the discount of 11,000 is o1's 10,000 plus
            // unpaid o2's 1,000; profit 120,000 - 64,000 - 11,000 = 45,000, and 45,000 / 64,000 =
            // 70%.
            foreach (string total in new[] { "Số lượng</td><td>7<", "Tiền nhập</td><td>64,000<", "Tiền bán</td><td>120,000<", "Giảm giá</td><td>11,000<",
                "Phí dịch vụ</td><td>0<", "Lãi</td><td>45,000<", "Tỉ lệ lãi</td><td>70%<" })
                Assert.Contains(total, page);
        }

        [Fact]
        public void ChiTietTheoMatHangRules()
        {
            Sales();
            Utils.Module = MODULE.Billiards;
            // GIANHAP takes cost from the item master: Drinks 2 x 12,000 + 4 x 7,000 = 52,000,
            // total cost 72,000, profit 120,000 - 72,000 - 11,000 = 37,000, which is 51%.
            string page = Get("chitiettheomathang?" + March + "&laitheo=GIANHAP");
            Assert.Contains("Drinks<br> SL: 6, GT nhập: 52,000", page);
            Assert.Contains("Lãi</td><td>37,000<", page);
            Assert.Contains("Tỉ lệ lãi</td><td>51%<", page);
            page = Get("chitiettheomathang?" + March + "&nhom=n2");
            Assert.DoesNotContain("Drinks", page);
            Assert.Contains("Tiền bán</td><td>30,000<", page);
            // Shop shows Coffee at 25,000 less 10% = 22,500 and takes the discount from
            // TONGGIAMGIA (4,000), so profit is 120,000 - 64,000 - 4,000 = 52,000.
            Utils.Module = MODULE.Shop;
            page = Get("chitiettheomathang?" + March);
            InOrder(page, "Coffee", "22,500", "Tea</h3><span class=\"ui-li-count\">Số lượng 4");
            Assert.Contains("Giảm giá</td><td>4,000<", page);
            Assert.Contains("Lãi</td><td>52,000<", page);
            // NewSM also counts unpaid o2: Coffee 2 + 5 = 7, sales 120,000 + 125,000 = 245,000.
            Utils.Module = MODULE.NewSM;
            page = Get("chitiettheomathang?" + March);
            Assert.Contains("Coffee</h3><span class=\"ui-li-count\">Số lượng 7", page);
            Assert.Contains("Tiền bán</td><td>245,000<", page);
            Utils.Module = MODULE.Billiards;
            // Leaves only Bun, then adds a zero-price, zero-cost Tea: zero cost yields a 100%
            // group margin and zero sales a 0% line margin rather than a division error.
            Execute("DELETE FROM TDONHANGCHITIET WHERE DMATHANGID <> @P0", "m3");
            Insert("TDONHANGCHITIET", "TDONHANGID,DMATHANGID,TENHANG,SOLUONG,DONGIA,GIAVON,THANHTIEN", "o1", "m2", "Tea", 1m, 0m, 0m, 0m);
            page = Get("chitiettheomathang?" + March);
            InOrder(page, "Drinks<br> SL: 1, GT nhập: 0, GT bán: 0, Lãi: 100%", "Tea", "0%");
        }

        [Fact]
        public void ChiTietTonKhoListsTheMovementsAndTheBalance()
        {
            Clear("DMATHANG", "TDONHANG", "TDONHANGCHITIET", "TNHAPXUAT", "TNHAPXUATCHITIET", "TXUATVATTU");
            Insert("DMATHANG", "ID,NAME", "m1", "Coffee <beans>", "m2", "Tea");
            Insert("TDONHANG", "ID,NGAY,SO,TIMECREATED", "o1", March10, 21, March10);
            Insert("TDONHANGCHITIET", "TDONHANGID,DMATHANGID,SOLUONG", "o1", "m1", 2m, "o1", "m2", 7m);
            Insert("TNHAPXUAT", "ID,NGAY,SO,TIMECREATED", "x1", March10.AddDays(-1), 5, March10);
            Insert("TNHAPXUATCHITIET", "TNHAPXUATID,DMATHANGID,SOLUONG", "x1", "m1", 10m);
            Insert("TXUATVATTU", "TDONHANGID,DMATHANGID,SOLUONG", "o1", "m1", 3m);
            string page = Get("chitiettonkho?id=m1");
            // The item name must be HTML-encoded.
            Assert.Contains("Tồn kho Coffee &lt;beans&gt;", page);
            // Movements run by date: receipt +10 on the 9th, then sale -2 and material issue -3 on
            // the 10th, so the balance is 10 - 2 - 3 = 5; m2's 7 is another item.
            InOrder(page, "09/03/2026", ">10<", "Số phiếu 5, Nhập kho", "10/03/2026", ">-2<", "Số phiếu 21, B", ">-3<", "Xuất vật tư");
            Assert.Contains("Tồn</td><td>5<", page);
            Assert.Contains("Không tìm thấy mặt hàng", Get("chitiettonkho?id=none"));
        }

        [Fact]
        public void ThuChiSplitsTheTakingsAndAddsTheReceiptsLessThePayments()
        {
            Clear("TTHUCHI", "TDONHANG");
            Insert("TTHUCHI", "ID,NAME,NGAY,LAPHIEUTHU,TENDOITUONG,SOTIEN,DIENGIAI,USERCREATEDID", "c1", "PT01", March10, 30, "Anh A", 500000m, "Debt", "1",
                "c2", "PC01", March10, 0, "Chi B", 200000m, "Goods", "1", "c3", "PT02", DateTime.Today, 30, "Today", 1000m, "", "1");
            Insert("TDONHANG", "ID,NGAY,DATHANHTOAN,LOAITHANHTOAN,TIENTHANHTOANNGAY", "o1", March10, 30, 0, 100000m, "o2", March10, 30, 2, 50000m,
                "o3", March10, 30, 1, 30000m, "o4", March10, 30, null, 20000m, "o5", March10, 0, 0, 999m);
            string page = Get("thuchi?" + March);
            InOrder(page, "PT01", "500,000", "Người nộp: Anh A", "Debt", "Tạo bởi: admin", "PC01", "200,000", "Người nhận: Chi B");
            // Receipts less payments is 500,000 - 200,000 = 300,000; the grand total adds the
            // 200,000 of orders, and cash on hand is 120,000 + 300,000 = 420,000.
            foreach (string value in new[] { "Thu đơn hàng</td><td>200,000<", "Tiền mặt</td><td>120,000<", "Tiền thẻ</td><td>50,000<", "Ngân hàng</td><td>30,000<",
                "Thu chi</td><td>300,000<", "Tổng</td><td>500,000<", "Tổng tiền mặt</td><td>420,000<" })
                Assert.Contains(value, page);
            // Without a range only today's vouchers show.
            page = Get("thuchi");
            Assert.Contains("PT02", page);
            Assert.DoesNotContain("PT01", page);
        }

        [Fact]
        public void TongHopCongNoNccSumsWhatIsOwedToEachSupplier()
        {
            Clear("CNHACUNGCAP", "TNHAPXUAT");
            Insert("CNHACUNGCAP", "ID,NAME,DIACHI,DIENTHOAI", "s1", "Supplier A", "Hanoi", "0901", "s2", "Supplier B", "Hue", "0902");
            Insert("TNHAPXUAT", "ID,CNHACUNGCAPID,TONGTIEN,TIENTHANHTOAN", "x1", "s1", 1000000m, 400000m, "x2", "s1", 500000m, 500000m, "x3", "s2", 300000m, 100000m,
                "x4", "s1", 50000m, 0m);
            string page = Get("tonghopcongnoncc");
            // Debt is TONGTIEN less TIENTHANHTOAN: Supplier A owes 600,000 + 0 + 50,000 = 650,000,
            // B owes 200,000, 850,000 in all.
            InOrder(page, "Supplier A", "Nợ 650,000", "Hanoi", "0901", "Supplier B", "Nợ 200,000");
            Assert.Contains("Tổng cộng</td><td>850,000<", page);
            System.Data.DataTable table = new System.Data.DataTable();
            table.Columns.Add("NAME");
            table.Rows.Add("Supplier A");
            // Every occurrence of a placeholder is replaced, not just the first.
            Assert.StartsWith("Supplier A, Supplier A", Utils.Replace("[NAME], [NAME]", table));
        }

        static void Cards()
        {
            Clear("DLOAITHE", "DLOAIGIAODICH", "DKHACHHANG", "TGIAHANTHE");
            Insert("DLOAITHE", "ID,NAME,STATUS,SORTORDER", "lt1", "Gold", 30, 2, "lt2", "Silver", 30, 1, "lt3", "Old", 0, 3);
            Insert("DLOAIGIAODICH", "ID,NAME,STATUS,SORTORDER", "1", "New", 30, 1, "2", "Renew", 30, 2, "5", "Move", 30, 3, "9", "Cancel", 30, 4);
            Insert("DKHACHHANG", "ID,NAME,DIACHI,DIENTHOAI,DLOAITHEID,DTRANGTHAIID,TUNGAY,DENNGAY", "kh1", "Anh A", "Hanoi", "0901", "lt1", "1", March10, DateTime.Today.AddDays(5),
                "kh2", "Chi B", "Hue", "0902", "lt2", "2", March10, DateTime.Today.AddDays(40), "kh3", "Co C", "Vinh", "0903", "lt1", "2", March10, DateTime.Today.AddDays(-1));
            Insert("TGIAHANTHE", "ID,NGAY,DKHACHHANGID,DLOAITHEID,DLOAIGIAODICHID,TUNGAY,DENNGAY,THANHTOAN,DOANHSO,TONGCONG",
                "g1", March10, "kh1", "lt1", "1", March10, March10.AddMonths(1), 300000m, 300000m, 310000m,
                "g2", March10.AddDays(2), "kh2", "lt1", "2", March10, March10.AddMonths(1), 200000m, 200000m, 210000m,
                "g3", March10.AddDays(1), "kh2", "lt2", "1", March10, March10.AddMonths(1), 100000m, 100000m, 110000m,
                "g4", March10.AddDays(2), "kh1", "lt1", "9", March10, March10, 50000m, 50000m, 50000m,
                "g5", March10.AddDays(2), "kh3", "lt2", "5", March10, March10, 70000m, 70000m, 70000m,
                "g6", DateTime.Today, "kh1", "lt1", "1", March10, March10, 1000m, 1000m, 1000m);
        }

        [Fact]
        public void TongHopTheSumsThePaymentsOfEachCardType()
        {
            Cards();
            string page = Get("tonghopthe?" + March);
            // Totals go by the card type on the transaction: Gold 300,000 + 200,000 + 50,000 =
            // 550,000, Silver 100,000 + 70,000 = 170,000; Silver leads by SORTORDER.
            InOrder(page, "LOẠI THẺ Silver: 170,000", "LOẠI THẺ Gold: 550,000", "Khách hàng: Anh A", "Số tiền 300,000", "Ngày: 10/03/2026");
            Assert.Contains("Tổng cộng</td><td>720,000<", page);
            page = Get("tonghopthe");
            Assert.Contains("LOẠI THẺ Gold: 1,000", page);
        }

        [Fact]
        public void DoanhThuSumsTheSalesByCardTypeAndByKind()
        {
            Cards();
            string page = Get("doanhthutheoloaithe?" + March);
            Assert.Contains("Gold, Số lượt đk: 1<span class=\"ui-li-count\">Doanh số: 300,000", page);
            Assert.Contains("Gold, Số lượt đk: 1<span class=\"ui-li-count\">Doanh số: 200,000", page);
            Assert.Contains("Silver, Số lượt đk: 1<span class=\"ui-li-count\">Doanh số: 100,000", page);
            // By card type leaves out kinds 5 and 9: 300,000 + 200,000 + 100,000 = 600,000.
            Assert.Contains("Tổng cộng</td><td>600,000<", page);
            page = Get("doanhthutheohinhthuc?" + March);
            // By kind keeps Move but not Cancel: New 300,000 + 100,000, Renew 200,000, Move
            // 70,000, so 670,000.
            Assert.Contains("New, Số lượt đk: 2<span class=\"ui-li-count\">Doanh số: 400,000", page);
            Assert.Contains("Move, Số lượt đk: 1<span class=\"ui-li-count\">Doanh số: 70,000", page);
            Assert.DoesNotContain("Cancel", page);
            Assert.Contains("Tổng cộng</td><td>670,000<", page);
        }

        [Fact]
        public void ChiTietBanTheGroupsTheSalesByKind()
        {
            Cards();
            string page = Get("chitietbanthe?" + March);
            // This report sums TONGCONG and keeps Cancel: 420,000 + 210,000 + 70,000 + 50,000 =
            // 750,000.
            InOrder(page, "New<br> Tổng: 420,000", "Anh A", "Đơn giá 310,000", "10/03/2026", "Gold", "Hanoi", "0901", "10/04/2026", "Chi B", "Renew<br> Tổng: 210,000", "Move<br> Tổng: 70,000", "Cancel<br> Tổng: 50,000");
            Assert.Contains("Tổng cộng</td><td>750,000<", page);
        }

        [Fact]
        public void TheSapHetHanAndTheBaoLuuListTheCustomersByCardType()
        {
            Cards();
            DateTime to = DateTime.Today.AddDays(30);
            string page = Get("thesaphethan?fromDay=" + DateTime.Today.Day + "&fromMonth=" + DateTime.Today.Month + "&fromYear=" + DateTime.Today.Year
                + "&toDay=" + to.Day + "&toMonth=" + to.Month + "&toYear=" + to.Year);
            // Only Anh A's card ends within the next 30 days; Chi B's ends in 40 days and Co C's
            // has already ended.
            InOrder(page, "Gold", "Anh A", "Hanoi", "0901", "10/03/2026", "Số ngày còn:</span><span class=\"col1\">5<");
            Assert.DoesNotContain("Chi B", page);
            Assert.DoesNotContain("Co C", page);
            page = Get("thebaoluu");
            // Status 2 customers are listed whatever their end date, and a negative count of days
            // is shown as is.
            InOrder(page, "Silver", "Chi B", ">40<", "Gold", "Co C", ">-1<");
            Assert.DoesNotContain("Anh A", page);
        }

        [Fact]
        public void DanhMucKhachHangListsTheCustomersOfEachCardType()
        {
            Cards();
            string page = Get("danhmuckhachhang");
            InOrder(page, "Gold", "Anh A", "Co C");
            InOrder(page, "Silver", "Chi B");
            // Card type Old is inactive (STATUS 0), so it gets no section.
            Assert.DoesNotContain("Old", page);
            page = Get("danhmuckhachhang?loaithe=lt1");
            Assert.DoesNotContain("Silver", page);
            Assert.Contains("Co C", page);
            page = Get("danhmuckhachhang?trangthai=2");
            Assert.Contains("Co C", page);
            Assert.DoesNotContain("Anh A", page);
        }

        [Fact]
        public void FilterPagesHoldTodayAndTheirChoices()
        {
            Cards();
            Clear("DBAN", "DNHOMMATHANG", "DTRANGTHAI");
            Insert("DBAN", "ID,NAME,STATUS", "b2", "Table 2", 30, "b1", "Table 1", 30, "b3", "Gone", 0);
            Insert("DNHOMMATHANG", "ID,NAME,STATUS", "n1", "Drinks", 30, "n2", "Cakes", 30);
            Insert("DTRANGTHAI", "ID,NAME,STATUS", "1", "Active", 30, "2", "Paused", 30);
            string today = "value=\"" + DateTime.Today.Day + "\" size=\"2\">/<input name=\"fromMonth\" value=\"" + DateTime.Today.Month + "\" size=\"2\">/<input name=\"fromYear\" value=\"" + DateTime.Today.Year + "\"";
            foreach (string url in new[] { "locthuchi", "loctonghopthe", "locdoanhthutheoloaithe", "locdoanhthutheohinhthuc", "locchitietbanthe", "locthesaphethan",
                "locchitiet", "loctonghoptheothungan", "locdathang", "locchitiettheomathang" })
                Assert.Contains(today, Get(url));
            // Choices start with an empty "all" option, leave out inactive rows and are sorted by
            // name, so Table 1 precedes Table 2 despite insertion order.
            Assert.Contains("<option value=\"\">Tất cả</option><option value=\"b1\">Table 1</option><option value=\"b2\">Table 2</option></select>", Get("locdathang"));
            Assert.Contains("<option value=\"n2\">Cakes</option><option value=\"n1\">Drinks</option>", Get("locchitiettheomathang"));
            Assert.Contains("<option value=\"n2\">Cakes</option><option value=\"n1\">Drinks</option>", Get("locdanhmuchanghoa"));
            string page = Get("locdanhmuckhachhang");
            // Card types are listed by name here, Gold before Silver, although Silver has the
            // lower SORTORDER.
            Assert.Contains("<option value=\"lt1\">Gold</option><option value=\"lt2\">Silver</option></select>", page);
            Assert.Contains("<option value=\"1\">Active</option><option value=\"2\">Paused</option>", page);
        }
    }
}
