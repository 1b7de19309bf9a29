/*
 * Contract whose members each return a list of model objects and take no arguments.
 */
using System;
namespace Check.Models
{
    interface IHomeRepository
    {
        System.Collections.Generic.List<Models.PHP> Courses();
        System.Collections.Generic.List<Models.IPhone> Iphone();
        System.Collections.Generic.List<Models.Android> Android();
        System.Collections.Generic.List<Models.JavaScript> CoursesJS();
        System.Collections.Generic.List<Models.Java> CoursesJava();
        /// <summary>
        /// Index returns Java items, the same element type as CoursesJava.
        /// </summary>
        System.Collections.Generic.List<Models.Java> Index();
    }
}
