/*
 * Contract for objects that expose a settable project identifier and project type.
 */
using System;

namespace QuareTor.Common.Interface
{
    public interface IProjectAttribute
    {
        Guid ProjectID { get; set; }
        ProjectType ProjectType { get; set; }
    }
}
