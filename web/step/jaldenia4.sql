-- jaldenia schema for sql server: one create table per batch, run by the installer (StepService.CreateTable)
create table [language] (
 [ID] int identity(1,1) primary key,
 [language_name] nvarchar(50) default '',
 [image] nvarchar(255) default '',
 [directory] nvarchar(50) default '',
 [ordernumber] int default 0,
 [defaultvalue] int default 0,
 [state] bit default 0,
 [default] bit default 0,
 [externallink] nvarchar(255) default '',
 [updatatime] datetime default (getdate())
)
GO
create table [user] (
 [ID] int identity(1,1) primary key,
 [loginname] nvarchar(50) default '',
 [password] nvarchar(255) default '',
 [realname] nvarchar(50) default '',
 [phone] nvarchar(50) default '',
 [email] nvarchar(100) default '',
 [ip] nvarchar(50) default '',
 [user_type] int default 0,
 [lastlogintime] datetime default (getdate()),
 [updatatime] datetime default (getdate())
)
GO
create table [user_power] (
 [ID] int identity(1,1) primary key,
 [userid] int default 0,
 [power] nvarchar(50) default '',
 [updatatime] datetime default (getdate())
)
GO
create table [config] (
 [ID] int identity(1,1) primary key,
 [website] nvarchar(255) default '',
 [companyname] nvarchar(255) default '',
 [fea_productnum] int default 0,
 [new_productnum] int default 0,
 [other_productnum] int default 0,
 [viewstyle] int default 0,
 [bigimg_width] int default 0,
 [bigimg_height] int default 0,
 [smallimg_width] int default 0,
 [smallimg_height] int default 0,
 [watermark_location] int default 0,
 [watermarkpic] nvarchar(255) default '',
 [transparency] int default 50,
 [template] nvarchar(50) default '',
 [news_num] int default 0,
 [list_num] int default 0,
 [product_num] int default 0,
 [copyright_time] nvarchar(50) default '',
 [news_pic_width] int default 0,
 [news_pic_height] int default 0,
 [column_pic_width] int default 0,
 [column_pic_height] int default 0,
 [sitemap] nvarchar(255) default '',
 [update_flag] bit default 0,
 [skin] nvarchar(50) default '',
 [online_state] bit default 0,
 [onlineservices] ntext default '',
 [flow_code] ntext default '',
 [urlrename] bit default 0,
 [urlrewrite] bit default 0,
 [pro_showtype] int default 0,
 [serialnumber] nvarchar(255) default '',
 [smtphost] nvarchar(255) default '',
 [smtpusername] nvarchar(255) default '',
 [smtppassword] nvarchar(255) default '',
 [smtpemail] nvarchar(255) default ''
)
GO
create table [company] (
 [ID] int identity(1,1) primary key,
 [postcode] nvarchar(20) default '',
 [googlemapname] nvarchar(255) default '',
 [googlemapkey] nvarchar(255) default '',
 [updatatime] datetime default (getdate())
)
GO
create table [company_desc] (
 [ID] int identity(1,1) primary key,
 [companyid] int default 0,
 [languageid] int default 0,
 [name] nvarchar(255) default '',
 [type] nvarchar(255) default '',
 [products] nvarchar(1000) default '',
 [peoples] nvarchar(100) default '',
 [brand] nvarchar(255) default '',
 [certificate] nvarchar(500) default '',
 [annualsales] nvarchar(100) default '',
 [marketplace] nvarchar(500) default '',
 [exportscale] nvarchar(100) default '',
 [milladdress] nvarchar(255) default '',
 [millsize] nvarchar(100) default '',
 [summary] ntext default '',
 [introduce] ntext default '',
 [logo] nvarchar(255) default '',
 [address] nvarchar(255) default '',
 [website] nvarchar(255) default '',
 [updatatime] datetime default (getdate())
)
GO
create table [homemark] (
 [ID] int identity(1,1) primary key,
 [languageid] int default 0,
 [titlemark] nvarchar(255) default '',
 [keywordsmark] nvarchar(255) default '',
 [descriptionmark] nvarchar(500) default '',
 [updatatime] datetime default (getdate())
)
GO
create table [mail_model] (
 [ID] int identity(1,1) primary key,
 [typeid] int default 0,
 [subject] nvarchar(255) default '',
 [mail_type] int default 0,
 [content] ntext default '',
 [updatatime] datetime default (getdate())
)
GO
create table [linkman] (
 [ID] int identity(1,1) primary key,
 [languageid] int default 0,
 [name] nvarchar(50) default '',
 [company] nvarchar(255) default '',
 [department] nvarchar(100) default '',
 [address] nvarchar(255) default '',
 [postcode] nvarchar(20) default '',
 [phone] nvarchar(100) default '',
 [fox] nvarchar(100) default '',
 [email] nvarchar(100) default '',
 [QQ] ntext default '',
 [wangwang] ntext default '',
 [MSN] ntext default '',
 [skype] ntext default '',
 [yahoo] ntext default '',
 [autotranspond] bit default 0,
 [ordernumber] int default 0,
 [addtime] datetime default (getdate()),
 [updatatime] datetime default (getdate())
)
GO
create table [columncategory] (
 [ID] int identity(1,1) primary key,
 [parentid] int null,
 [cate_type] int null,
 [state] bit null,
 [type] int null,
 [manage_link] nvarchar(255) null,
 [flag] nvarchar(100) null,
 [update_flag] bit default 0,
 [updatatime] datetime null
)
GO
create table [columncategory_desc] (
 [ID] int identity(1,1) primary key,
 [columncategoryid] int null,
 [languageid] int null,
 [name] nvarchar(100) null,
 [externallinks] nvarchar(255) default '',
 [description] ntext default '',
 [ordernumber] float null,
 [titlemark] nvarchar(255) null,
 [keywordsmark] nvarchar(255) default '',
 [descriptionmark] nvarchar(500) default '',
 [updatatime] datetime null
)
GO
create table [columncategoryinf] (
 [ID] int identity(1,1) primary key,
 [columncategoryid] int null,
 [picture] nvarchar(255) default '',
 [small_pic] nvarchar(255) default '',
 [big_pic] nvarchar(255) default '',
 [is_color] bit default 0,
 [color] nvarchar(20) default '',
 [is_underline] bit default 0,
 [is_bold] bit default 0,
 [is_itclic] bit default 0,
 [update_flag] bit default 0,
 [updatatime] datetime null
)
GO
create table [columncategoryinf_desc] (
 [ID] int identity(1,1) primary key,
 [columncategoryinfid] int null,
 [languageid] int null,
 [title] nvarchar(255) null,
 [summary] nvarchar(1000) null,
 [description] ntext null,
 [titlemark] nvarchar(255) null,
 [keywordsmark] nvarchar(255) null,
 [descriptionmark] nvarchar(500) null,
 [ordernumber] int null,
 [updatatime] datetime null
)
GO
create table [category] (
 [ID] int identity(1,1) primary key,
 [parentid] int default 0,
 [picture] nvarchar(255) default '',
 [state] bit default 1,
 [update_flag] bit default 0,
 [updatatime] datetime default (getdate())
)
GO
create table [category_desc] (
 [ID] int identity(1,1) primary key,
 [categoryid] int null,
 [languageid] int null,
 [name] nvarchar(100) null,
 [summary] nvarchar(1000) default '',
 [description] ntext default '',
 [ordernumber] int null,
 [titlemark] nvarchar(255) null,
 [keywordsmark] nvarchar(255) null,
 [descriptionmark] nvarchar(500) default '',
 [pagename] nvarchar(255) default '',
 [updatatime] datetime default (getdate())
)
GO
create table [product_brand] (
 [ID] int identity(1,1) primary key,
 [logo] nvarchar(255) default '',
 [update_flag] bit default 0
)
GO
create table [product_brand_desc] (
 [ID] int identity(1,1) primary key,
 [brandid] int null,
 [languageid] int null,
 [name] nvarchar(100) null,
 [ordernumber] int null
)
GO
create table [product] (
 [ID] int identity(1,1) primary key,
 [categoryid] int null,
 [brandid] int default 0,
 [type] nvarchar(100) null,
 [state] nvarchar(50) null,
 [isshow] bit default 1,
 [clicknum] int default 0,
 [price] nvarchar(50) default '',
 [minorder] nvarchar(50) default '',
 [update_flag] bit default 0,
 [updatatime] datetime default (getdate())
)
GO
create table [product_desc] (
 [ID] int identity(1,1) primary key,
 [productid] int default 0,
 [languageid] int default 0,
 [name] nvarchar(255) default '',
 [summary] nvarchar(1000) default '',
 [description] ntext default '',
 [ordernumber] int default 0,
 [titlemark] nvarchar(255) default '',
 [keywordsmark] nvarchar(255) default '',
 [descriptionmark] nvarchar(500) default '',
 [pagename] nvarchar(255) default '',
 [filepath] nvarchar(255) default '',
 [updatatime] datetime default (getdate())
)
GO
create table [product_image] (
 [ID] int identity(1,1) primary key,
 [productid] int default 0,
 [smallimage] nvarchar(255) default '',
 [bigimage] nvarchar(255) default '',
 [originalimage] nvarchar(255) default '',
 [defult_image] bit default 0,
 [updatatime] datetime default (getdate())
)
GO
create table [advert] (
 [ID] int identity(1,1) primary key,
 [languageid] int null,
 [name] nvarchar(100) null,
 [location] nvarchar(50) null,
 [filepath] nvarchar(255) null,
 [link] nvarchar(255) default '',
 [type] int default 0,
 [ordernumber] int null,
 [state] bit default 0,
 [updatatime] datetime null
)
GO
create table [friendlylink] (
 [ID] int identity(1,1) primary key,
 [languageid] int default 0,
 [name] nvarchar(100) default '',
 [url] nvarchar(255) default '',
 [logo] nvarchar(255) default '',
 [ordernumber] int default 0,
 [updatatime] datetime default (getdate())
)
GO
create table [taglist] (
 [ID] int identity(1,1) primary key,
 [languageid] int default 0,
 [name] nvarchar(100) default '',
 [ordernumber] int default 0,
 [url] nvarchar(255) default ''
)
GO
create table [country] (
 [ID] int identity(1,1) primary key,
 [name] nvarchar(100) null,
 [countrynum] nvarchar(20) null,
 [value] nvarchar(20) null
)
GO
create table [consult] (
 [ID] int identity(1,1) primary key,
 [productid] nvarchar(255) default '',
 [theme] nvarchar(255) default '',
 [content] ntext default '',
 [company] nvarchar(255) default '',
 [name] nvarchar(100) default '',
 [sex] int default 0,
 [email] nvarchar(100) default '',
 [phone] nvarchar(50) default '',
 [fox] nvarchar(50) default '',
 [countryid] int default 0,
 [address] nvarchar(255) default '',
 [website] nvarchar(255) default '',
 [ipaddress] nvarchar(50) default '',
 [state] bit default 0,
 [updatatime] datetime default (getdate())
)
GO
create table [consult_product] (
 [ID] int identity(1,1) primary key,
 [productid] int null,
 [inquiryid] int null,
 [number] nvarchar(50) null,
 [updatatime] datetime default (getdate())
)
GO
create table [statistics] (
 [ID] int identity(1,1) primary key,
 [referer] nvarchar(1000) null,
 [pageurl] nvarchar(1000) null,
 [firsttime] nvarchar(50) null,
 [lasttime] nvarchar(50) null,
 [timezone] nvarchar(50) null,
 [ip] nvarchar(50) null,
 [search_text] nvarchar(255) null,
 [domain] nvarchar(255) null,
 [date_added] datetime null
)
