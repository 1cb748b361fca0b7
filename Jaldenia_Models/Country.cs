/*
 * Plain country record with an integer Id and three strings: Countrynum, Name and Value.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// Country 实体类
    /// </summary>
    public class Country
    {
        public string Countrynum { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
