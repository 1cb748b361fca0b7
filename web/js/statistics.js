// Visit beacon: included on every public page through config.flow_code; reports the page view to
// statistic.aspx. The site address between the @@@ marks is rewritten by the office settings page.
(function () {
    var site = "@@@/@@@".replace(/@{3}/g, "");
    if (site.charAt(site.length - 1) != "/") site += "/";
    function cookie(name) {
        var m = document.cookie.match(new RegExp("(?:^|; )" + name + "=([^;]*)"));
        return m ? decodeURIComponent(m[1]) : "";
    }
    var now = new Date(), first = cookie("stat_first") || now.toUTCString(), last = cookie("stat_last") || now.toUTCString();
    var expires = "; path=/; expires=" + new Date(now.getTime() + 365 * 86400000).toUTCString();
    document.cookie = "stat_first=" + encodeURIComponent(first) + expires;
    document.cookie = "stat_last=" + encodeURIComponent(now.toUTCString()) + expires;
    new Image().src = site + "statistic.aspx?referer=" + encodeURIComponent(document.referrer) + "&pageurl=" + encodeURIComponent(location.href)
        + "&firsttime=" + encodeURIComponent(first) + "&lasttime=" + encodeURIComponent(last) + "&timezone=" + (-now.getTimezoneOffset() / 60);
})();
