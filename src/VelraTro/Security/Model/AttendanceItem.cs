/*
 * One attendance record to push: identity fields, a timestamp, Mode and Image. The tests expect
 * Guid back in the published UpstreamResult.
 */
using System;

namespace VelraTro.Security.Model
{
    public class AttendanceItem
    {
        public string Guid { get; set; }

        public string Id { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public DateTime DateTime { get; set; }

        public int Mode { get; set; }

        public string Image { get; set; }
    }
}
