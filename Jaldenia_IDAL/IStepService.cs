/*
 * Each step returns a bool, from CreateUser through Adddata, with ConnTest alongside them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface IStepService
    {
        bool CreateUser(string name, string password, string ip, string email);
        /// <summary>
        /// Like ConnTest, it returns failure text through error, which C# requires the
        /// implementation to assign before returning.
        /// </summary>
        bool CreateTable(string path, out string error);
        bool Addcountry(string path);
        bool Addlanguage(string language);
        bool Addcolumn();
        bool Addcompany();
        bool Addhomemeta();
        bool Addsetting(string website);
        bool Addmail();
        bool Adddata();
        bool ConnTest(out string error);
    }
}
