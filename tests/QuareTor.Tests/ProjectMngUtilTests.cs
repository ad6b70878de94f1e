/*
 * Checks that ProjectMngUtil maps each database kind to an object kind and back unchanged, and
 * that object kinds the database does not store map to UNKNOWN.
 */
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Database;
using Xunit;

namespace QuareTor.Tests
{
    public class ProjectMngUtilTests
    {
        [Fact]
        public void EveryDatabaseKindSurvivesARoundTrip()
        {
            // Enum.GetValues also yields UNKNOWN, so UNKNOWN has to round-trip as well.
            foreach (DbDataObjectType dbType in System.Enum.GetValues(typeof(DbDataObjectType)))
            {
                ObjectType type = ProjectMngUtil.ConvertToObjectType(dbType);
                Assert.Equal(dbType, ProjectMngUtil.ConvertToDbDataObjectType(type));
            }
            // The loop only starts from database kinds, so this checks separately that an IG
            // button converts to BO.
            Assert.Equal(DbDataObjectType.BO, ProjectMngUtil.ConvertToDbDataObjectType(ObjectType.IGButton));
        }

        [Fact]
        public void KindsTheDatabaseDoesNotStoreBecomeUnknown()
        {
            Assert.Equal(DbDataObjectType.UNKNOWN, ProjectMngUtil.ConvertToDbDataObjectType(ObjectType.MuxInfo));
        }
    }
}
