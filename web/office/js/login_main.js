// 后台首页：流量统计。取 statistics_show.aspx 所选范围的数据（JavaScript 对象文本），以表格显示在 #report 中
function getSalesChart(range) {
    var xhr = new XMLHttpRequest();
    xhr.open("GET", "statistics_show.aspx?range=" + range + "&t=" + new Date().getTime(), true);
    xhr.onreadystatechange = function () {
        if (xhr.readyState != 4 || xhr.status != 200) return;
        var d = eval("(" + xhr.responseText + ")");
        var html = "<table width=\"100%\"><tr><th></th><th>" + d.d1.label + "</th><th>" + d.d2.label + "</th></tr>";
        for (var i = 0; i < d.d1.data.length; i++) {
            html += "<tr><td>" + d.d3[i][1] + "</td><td>" + d.d1.data[i][1] + "</td><td>" + d.d2.data[i][1] + "</td></tr>";
        }
        var report = document.getElementById("report");
        report.style.overflow = "auto";
        report.innerHTML = html + "</table>";
    };
    xhr.send(null);
}
getSalesChart(document.getElementById("range").value);
