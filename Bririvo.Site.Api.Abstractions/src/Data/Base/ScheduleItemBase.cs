/*
 * Time slot from FromDate to ToDate, flagged by whether it is available.
 */
using System;

namespace Bririvo.Site.Api.Abstractions.Data.Base
{
    public abstract class ScheduleItemBase
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public bool IsAvailable { get; set; }
    }
}
