/*
 * One parameterless Update method that returns a bool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface IUpdateService
    {
        bool Update();
    }
}
