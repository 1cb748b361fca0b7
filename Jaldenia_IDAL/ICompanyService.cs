/*
 * Company records support entity and field-by-field add and modify, delete by int id, and lookup
 * by a string id; the flat ModifyCompany appends id last.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface ICompanyService
    {
        int AddCompany(Company company);
        int AddCompany(string postCode, string googlemapName, string googlemapKey, DateTime updataTime);
        int ModifyCompany(Company company);
        int ModifyCompany(string postCode, string googlemapName, string googlemapKey, DateTime updataTime, int id);
        int DeleteCompany(int id);
        Company GetCompanyById(string id);
    }
}
