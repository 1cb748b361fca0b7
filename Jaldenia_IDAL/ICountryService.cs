/*
 * Country records are added and modified either as an entity or by name, countryNum and value,
 * deleted by int id, and read as one Country or as lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface ICountryService
    {
        int AddCountry(Country country);
        int AddCountry(string name, string countryNum, string value);
        int ModifyCountry(Country country);
        int ModifyCountry(string name, string countryNum, string value, int id);
        int DeleteCountry(int id);
        Country GetCountryById(string id);
        IList<Country> GetCountry();
        IList<Country> GetCountryBySql(string sqlStr);
    }
}
