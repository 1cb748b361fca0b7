using Jaldenia_Models;
using Jaldenia_IDAL;
using EvveTec;

namespace PelneTro
{
    /// <summary>
    /// First-time setup steps. Each one forwards to the service and returns its success flag
    /// unchanged, and none is checked or ordered here.
    /// </summary>
    public class StepManager
    {
        //获取操作对象
        public static IStepService stepService =  JaldeniaAbstractFactory.ChooseFactory().CreateStepService();

        /// <summary>
        /// 创建系统默认用户
        /// </summary>
        /// <param name="name"></param>
        /// <param name="password"></param>
        /// <param name="ip"></param>
        /// <param name="email"></param>
        /// <returns></returns>
        public static bool CreateUser(string name, string password, string ip, string email)
        {
            return stepService.CreateUser(name, password, ip, email);
        }
        /// <summary>
        /// 创建sql表
        /// </summary>
        /// <param name="path"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public static bool CreateTable(string path, out string error) {
            // When the call fails, error carries the message from the service. It is set whatever
            // the result, because it is an out parameter.
            return stepService.CreateTable(path, out error);
        }
        /// <summary>
        /// 添加地区信息
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool Addcountry(string path) {
            return stepService.Addcountry(path);
        }
        /// <summary>
        /// 添加相关语言信息
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        public static bool Addlanguage(string language) {
            return stepService.Addlanguage(language);
        }
        /// <summary>
        /// 添加columncategory
        /// </summary>
        /// <returns></returns>
        public static bool Addcolumn() {
            return stepService.Addcolumn();
        }
        /// <summary>
        /// 添加公司信息
        /// </summary>
        /// <returns></returns>
        public static bool Addcompany() {
            return stepService.Addcompany();
        }
        /// <summary>
        /// 添加首页seo
        /// </summary>
        /// <returns></returns>
        public static bool Addhomemeta() {
            return stepService.Addhomemeta();
        }
        /// <summary>
        /// 更新系统设置表
        /// </summary>
        /// <param name="website"></param>
        /// <returns></returns>
        public static bool Addsetting(string website) {
            return stepService.Addsetting(website);
        }
        /// <summary>
        /// 更改Email服务器
        /// </summary>
        /// <returns></returns>
        public static bool Addmail() {
            return stepService.Addmail();
        }
        /// <summary>
        /// 添加测试数据
        /// </summary>
        /// <returns></returns>
        public static bool Adddata() {
            return stepService.Adddata();
        }

        /// <summary>
        /// 测试数据库连接
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public static bool ConnTest(out string error) {
            // Reports failure through the return value and error instead of throwing, which lets
            // setup show the message.
            return stepService.ConnTest(out error);
        }
    }
}
