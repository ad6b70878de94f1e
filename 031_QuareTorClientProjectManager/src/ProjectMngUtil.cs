using System;
using System.Xml.Schema;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Database;
using QuareTor.Common.Interface;
using QuareTor.Environment;

namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// Static helper functions used by the client.
	/// </summary>
	public sealed class ProjectMngUtil
	{
		#region public static functions
		/// <summary>
		/// Converts an Object type to a database object type. The common object type is different than the
		/// database object type.
		/// </summary>
		/// <param name="objectType">The common object type.</param>
		/// <returns>The database equivalent.</returns>
		public static DbDataObjectType ConvertToDbDataObjectType(ObjectType objectType)
		{
			DbDataObjectType retVal;

			// Most kinds share a name on both sides, but a few are renamed: System becomes
			// Session, Role becomes RoleRule, and the three Monitored kinds lose the prefix. Any
			// change here must be mirrored in ConvertToObjectType, or a kind will not survive a
			// round trip.
			switch (objectType)
			{
				case ObjectType.Feature:
					retVal = DbDataObjectType.Feature;
					break;
				// System is stored as Session. ConvertToObjectType maps Session back to System.
				case ObjectType.System:
					retVal = DbDataObjectType.Session;
					break;
				case ObjectType.Experiment:
					retVal = DbDataObjectType.Experiment;
					break;
				case ObjectType.Run:
					retVal = DbDataObjectType.Run;
					break;
				case ObjectType.PrjRevision:
					retVal = DbDataObjectType.PrjRevision;
					break;
				case ObjectType.File:
					retVal = DbDataObjectType.File;
					break;
				case ObjectType.FileActivation:
					retVal = DbDataObjectType.FileActivation;
					break;
				case ObjectType.Module:
					retVal = DbDataObjectType.Module;
					break;
				case ObjectType.ModuleActivation:
					retVal = DbDataObjectType.ModuleActivation;
					break;
				case ObjectType.Profile:
					retVal = DbDataObjectType.Profile;
					break;
				// Role is stored as RoleRule, and RoleRule maps back to Role.
				case ObjectType.Role:
					retVal = DbDataObjectType.RoleRule;
					break;
				case ObjectType.Test:
					retVal = DbDataObjectType.Test;
					break;
				case ObjectType.Mode:
					retVal = DbDataObjectType.Mode;
					break;
				// The Monitored prefix is dropped in the database model: MonitoredProject becomes
				// Project, MonitoredProcess becomes Process, and MonitoredSubProcess becomes
				// SubProcess.
				case ObjectType.MonitoredProject:
					retVal = DbDataObjectType.Project;
					break;
				case ObjectType.MonitoredProcess:
					retVal = DbDataObjectType.Process;
					break;
				case ObjectType.MonitoredSubProcess:
					retVal = DbDataObjectType.SubProcess;
					break;
				case ObjectType.Snapshot:
					retVal = DbDataObjectType.Snapshot;
					break;
				case ObjectType.MetaID:
					retVal = DbDataObjectType.MetaID;
					break;
				case ObjectType.QcLock:
					retVal = DbDataObjectType.QcLock;
					break;
				case ObjectType.Variable:
					retVal = DbDataObjectType.Variable;
					break;
				case ObjectType.Alias:
					retVal = DbDataObjectType.Alias;
					break;
				case ObjectType.Folder:
					retVal = DbDataObjectType.FOLDER;
					break;
				case ObjectType.Execution:
					retVal = DbDataObjectType.Execution;
					break;
				case ObjectType.ExecutionEntry:
					retVal = DbDataObjectType.ExecutionEntry;
					break;
				case ObjectType.Notification:
					retVal = DbDataObjectType.Notification;
					break;
				case ObjectType.SimParamLink:
					retVal = DbDataObjectType.SimParamLink;
					break;
				case ObjectType.Echo:
					retVal = DbDataObjectType.Echo;
					break;
				case ObjectType.EchoLink:
					retVal = DbDataObjectType.EchoLink;
					break;
				case ObjectType.FolderLink:
					retVal = DbDataObjectType.FolderLink;
					break;
				case ObjectType.ExecutionLink:
					retVal = DbDataObjectType.ExecutionLink;
					break;
				case ObjectType.ExecutionEntryLink:
					retVal = DbDataObjectType.ExecutionEntryLink;
					break;
				case ObjectType.NotificationLink:
					retVal = DbDataObjectType.NotificationLink;
					break;
				case ObjectType.Report:
					retVal = DbDataObjectType.Report;
					break;
				case ObjectType.ReportEntry:
					retVal = DbDataObjectType.ReportEntry;
					break;
				case ObjectType.Schedule:
					retVal = DbDataObjectType.Schedule;
					break;
				case ObjectType.ScheduleEntry:
					retVal = DbDataObjectType.ScheduleEntry;
					break;
				case ObjectType.Template:
					retVal = DbDataObjectType.Template;
					break;
				case ObjectType.TemplateEntry:
					retVal = DbDataObjectType.TemplateEntry;
					break;
				case ObjectType.SimParam:
					retVal = DbDataObjectType.SimParam;
					break;
				case ObjectType.Tag:
					retVal = DbDataObjectType.Tag;
					break;
				case ObjectType.TagLink:
					retVal = DbDataObjectType.TagLink;
					break;
				case ObjectType.Attachment:
					retVal = DbDataObjectType.Attachment;
					break;
				case ObjectType.Comment:
					retVal = DbDataObjectType.Comment;
					break;
				// Unknown, any kind not listed above, and any integer cast to ObjectType that
				// names no member all map to DbDataObjectType.UNKNOWN. No exception is thrown, so
				// a newly added ObjectType member silently becomes Unknown until a case is added
				// here.
				case ObjectType.Unknown:
				default:
					retVal = DbDataObjectType.UNKNOWN;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Reverse function for ConvertToDbDataObjectType
		/// </summary>
		/// <param name="dbObjType">The database object type.</param>
		public static ObjectType ConvertToObjectType(DbDataObjectType dbObjType)
		{
			ObjectType retVal;

			// Each case inverts a case in ConvertToDbDataObjectType, so the two switches must be
			// kept in step. For example, Session becomes System, which converts forward to Session
			// again.
			switch (dbObjType)
			{
				case DbDataObjectType.Session:
					retVal = ObjectType.System;
					break;
				case DbDataObjectType.Feature:
					retVal = ObjectType.Feature;
					break;
				case DbDataObjectType.Experiment:
					retVal = ObjectType.Experiment;
					break;
				case DbDataObjectType.Run:
					retVal = ObjectType.Run;
					break;
				case DbDataObjectType.PrjRevision:
					retVal = ObjectType.PrjRevision;
					break;
				case DbDataObjectType.File:
					retVal = ObjectType.File;
					break;
				case DbDataObjectType.FileActivation:
					retVal = ObjectType.FileActivation;
					break;
				case DbDataObjectType.Module:
					retVal = ObjectType.Module;
					break;
				case DbDataObjectType.ModuleActivation:
					retVal = ObjectType.ModuleActivation;
					break;
				case DbDataObjectType.Profile:
					retVal = ObjectType.Profile;
					break;
				case DbDataObjectType.RoleRule:
					retVal = ObjectType.Role;
					break;
				case DbDataObjectType.Test:
					retVal = ObjectType.Test;
					break;
				case DbDataObjectType.Mode:
					retVal = ObjectType.Mode;
					break;
				case DbDataObjectType.Project:
					retVal = ObjectType.MonitoredProject;
					break;
				case DbDataObjectType.Process:
					retVal = ObjectType.MonitoredProcess;
					break;
				case DbDataObjectType.SubProcess:
					retVal = ObjectType.MonitoredSubProcess;
					break;
				case DbDataObjectType.Snapshot:
					retVal = ObjectType.Snapshot;
					break;
				case DbDataObjectType.MetaID:
					retVal = ObjectType.MetaID;
					break;
				case DbDataObjectType.QcLock:
					retVal = ObjectType.QcLock;
					break;
				case DbDataObjectType.Variable:
					retVal = ObjectType.Variable;
					break;
				case DbDataObjectType.Alias:
					retVal = ObjectType.Alias;
					break;
				case DbDataObjectType.FOLDER:
					retVal = ObjectType.Folder;
					break;
				case DbDataObjectType.Execution:
					retVal = ObjectType.Execution;
					break;
				case DbDataObjectType.ExecutionEntry:
					retVal = ObjectType.ExecutionEntry;
					break;
				case DbDataObjectType.Notification:
					retVal = ObjectType.Notification;
					break;
				case DbDataObjectType.SimParamLink:
					retVal = ObjectType.SimParamLink;
					break;
				case DbDataObjectType.Echo:
					retVal = ObjectType.Echo;
					break;
				case DbDataObjectType.EchoLink:
					retVal = ObjectType.EchoLink;
					break;
				case DbDataObjectType.FolderLink:
					retVal = ObjectType.FolderLink;
					break;
				case DbDataObjectType.ExecutionLink:
					retVal = ObjectType.ExecutionLink;
					break;
				case DbDataObjectType.ExecutionEntryLink:
					retVal = ObjectType.ExecutionEntryLink;
					break;
				case DbDataObjectType.NotificationLink:
					retVal = ObjectType.NotificationLink;
					break;
				case DbDataObjectType.Report:
					retVal = ObjectType.Report;
					break;
				case DbDataObjectType.ReportEntry:
					retVal = ObjectType.ReportEntry;
					break;
				case DbDataObjectType.Schedule:
					retVal = ObjectType.Schedule;
					break;
				case DbDataObjectType.ScheduleEntry:
					retVal = ObjectType.ScheduleEntry;
					break;
				case DbDataObjectType.Template:
					retVal = ObjectType.Template;
					break;
				case DbDataObjectType.TemplateEntry:
					retVal = ObjectType.TemplateEntry;
					break;
				case DbDataObjectType.SimParam:
					retVal = ObjectType.SimParam;
					break;
				case DbDataObjectType.Tag:
					retVal = ObjectType.Tag;
					break;
				case DbDataObjectType.TagLink:
					retVal = ObjectType.TagLink;
					break;
				case DbDataObjectType.Attachment:
					retVal = ObjectType.Attachment;
					break;
				// Group, GroupMember and Permission have a case only in this direction.
				// ConvertToDbDataObjectType has no case for them, so converting ObjectType.Group
				// forward yields DbDataObjectType.UNKNOWN, and the round trip does not hold for
				// these three kinds.
				case DbDataObjectType.Group:
					retVal = ObjectType.Group;
					break;
				case DbDataObjectType.GroupMember:
					retVal = ObjectType.GroupMember;
					break;
				case DbDataObjectType.Permission:
					retVal = ObjectType.Permission;
					break;
				case DbDataObjectType.Comment:
					retVal = ObjectType.Comment;
					break;
				// This catches DbDataObjectType.UNKNOWN, any member not listed above, and any
				// undefined numeric value, and maps all of them to ObjectType.Unknown without
				// throwing.
				default:
					retVal = ObjectType.Unknown;
					break;
			}
			return retVal;
		}
		#endregion public static functions
	}
}
