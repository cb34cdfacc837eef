/*
 * Describes one cached entry, stored as a SQLite row keyed by Key.
 */
using System;
using SQLite;

namespace Bririvo.Services.Data.Mobile;

public class DataCacheItem
{
    [PrimaryKey]
    public string Key { get; set; }

    public byte[] Data { get; set; }

    public DateTime Date { get; set; }
}
