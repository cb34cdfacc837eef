/*
 * Settings that DataCacheService reads: the database file path and a startup callback.
 */
using System;

namespace Bririvo.Services.Data.Mobile;

public class DataCacheServiceOptions
{
    public string CacheDatabasePath { get; set; }

    public Action OnInit { get; set; }
}
