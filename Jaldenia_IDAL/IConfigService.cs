/*
 * Config supports entity add and modify, delete by int id, and a parameterless GetConfig that
 * returns one Config.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface IConfigService
    {
        int AddConfig(Config config);
        int ModifyConfig(Config config);
        int DeleteConfig(int id);
        Config GetConfig();
    }
}
