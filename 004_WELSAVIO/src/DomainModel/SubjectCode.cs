/*
 * Lists subject codes as enum members, each with a Description attribute holding its display name.
 * System.ComponentModel is imported for that attribute. No member has an explicit value, so each
 * gets its declaration position and not the number in its name.
 */
using System.ComponentModel;

namespace WELSAVIO.DomainModel {
    //! 科目代码
    public enum SubjectCode {
        [Description("计算机基础及WPSOffice应用")]
        N14,
        [Description("计算机基础及MSOffice应用")]
        N15,
        [Description("计算机基础及Photoshop应用")]
        N16,
        [Description("网络安全素质教育")]
        N17,

        [Description("C语言程序设计")]
        N24,
        [Description("VB语言程序设计")]
        N26,
        [Description("Java语言程序设计")]
        N28,
        [Description("Access数据库程序设计")]
        N29,

        [Description("C++语言程序设计")]
        N61,
        [Description("MySQL数据程序设计")]
        N63,
        [Description("Web程序设计")]
        N64,

        [Description("MSOffice高级应用")]
        N65,
        [Description("Python语言程序设计")]
        N66,


        /// <summary>
        /// Implicit values continue from N66 (12), so N35 is 13, not 35.
        /// </summary>
        [Description("网络技术")]
        N35,
        [Description("数据库技术")]
        N36,
        [Description("软件测试技术")]
        N37,
        [Description("信息安全技术")]
        N38,
        [Description("嵌入式系统开发技术")]
        N39,

        [Description("网络工程师")]
        N41,
        [Description("数据库工程师")]
        N42,
        [Description("软件测试工程师")]
        N43,
        [Description("信息安全工程师")]
        N44,
        [Description("嵌入式系统开发工程师")]
        N45,

        [Description("NCRE机考考务管理")]
        N99,
        /// <summary>
        /// N98 is declared after N99, so it gets the highest implicit value, 24.
        /// </summary>
        [Description("NCRE考务管理")]
        N98
    }

}
