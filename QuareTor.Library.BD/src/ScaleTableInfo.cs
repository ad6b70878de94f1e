/*
 * Holds fixed lookup tables of video frame sizes for picture-in-picture scaling and for primary
 * video. A static constructor fills five static size tables and a primary size list once per
 * process. Each instance constructor then gathers those five tables into ScalingSizeList and
 * builds its own ScaleTable of source formats. All tables share one shape: row r (0 to 3, in
 * PipVideoScale order) groups the formats of one video height, and position j in a row of any size
 * table gives the scaled size for the format at ScaleTable[r][j].
 */
using System;
using System.Drawing;

using QuareTor.Common.Error;
using QuareTor.Client.ProjectManager;
using QuareTor.Resource;
using QuareTor.Common;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Project;

namespace QuareTor.Library.BD
{
    /// <summary>The ScaleTableInfo data structure holds the sizes of all
    /// possible PiP scaling operations</summary>
    public class ScaleTableInfo
    {
        #region fields

        /// <summary>
        /// Unscaled sizes for each format, for example 1024x576 for the 720x576 16:9 entry in row 0
        /// and 640x480 for the 720x480 4:3 entry.
        /// </summary>
        private static object[][] m_noScalingSize;
        /// <summary>
        /// Each cell is exactly half the matching no-scaling cell in both dimensions, so 852x480
        /// becomes 426x240 and 1280x720 becomes 640x360.
        /// </summary>
        private static object[][] m_halfScalingSize;
        /// <summary>
        /// Only the first cell of rows 0 and 1 holds a size, a quarter of the no-scaling cell
        /// (1920x1080 to 480x270, 1280x720 to 320x180); every other cell is Size(0,0).
        /// </summary>
        private static object[][] m_quarterScalingSize;
        /// <summary>
        /// Only the last four formats of row 0 have sizes, for example 1024x576 becomes 1536x864;
        /// every other cell is Size(0,0).
        /// </summary>
        private static object[][] m_oneAndHalfScalingSize;
        /// <summary>
        /// In row 0 the 576 and 480 formats map to 1920x1080 or 1440x1080, and in row 1 they map to
        /// 1280x720 or 960x720. The first two cells of row 0, the first cell of row 1 and all of
        /// rows 2 and 3 are Size(0,0).
        /// </summary>
        private static object[][] m_fullScreenScalingSize;
        /// <summary>
        /// Slot 0 is null and slots 1 to 5 hold the five static size tables, so lookups use indexes
        /// 1 to 5 and index 0 must be handled as null.
        /// </summary>
        private object[] m_pipScalingSizeList;
        /// <summary>
        /// Per instance, not static: each ScaleTableInfo builds its own array of format rows.
        /// </summary>
        private Pip_ScaleTable[][] m_scaleTable;

        /// <summary>
        /// One primary video size per row, in PipVideoScale order.
        /// </summary>
        private static Size[] m_priVideoScaleSize;



        #endregion
        #region constructors

        /// <summary>Initializes the scaling size list and the PiP scaling table</summary>
        public ScaleTableInfo()
        {
            // The static constructor has already run before any instance constructor, so these
            // static fields are filled rather than null here. The list stores references to the
            // shared static arrays, so every instance's ScalingSizeList points at the same size
            // tables.
            this.m_pipScalingSizeList =
                new object[]{
							 null,
							 m_noScalingSize,
							 m_halfScalingSize,
							 m_quarterScalingSize,
							 m_oneAndHalfScalingSize,
							 m_fullScreenScalingSize
						 };

            // Rows hold 6, 5, 2 and 2 formats, the same lengths as the rows of every size table.
            // Adding or removing a format here means adding or removing a cell at the same
            // position in all five size tables. Formats given without an aspect get
            // AspectRatio_Unknown through the two-argument constructor.
            m_scaleTable =
                new Pip_ScaleTable[][]{
										  new Pip_ScaleTable[]{
																  new Pip_ScaleTable(1920, 1080),
																  new Pip_ScaleTable(1440, 1080),
																  new Pip_ScaleTable(720, 576,
																  QuareTor.Objects.Asset.AspectRatio.AspectRatio_16_9),
																  new Pip_ScaleTable(720, 576,
																  QuareTor.Objects.Asset.AspectRatio.AspectRatio_4_3),
																  new Pip_ScaleTable(720, 480,
																  QuareTor.Objects.Asset.AspectRatio.AspectRatio_16_9),
																  new Pip_ScaleTable(720, 480,
																  QuareTor.Objects.Asset.AspectRatio.AspectRatio_4_3)
															  },
										  new Pip_ScaleTable[]{
																  new Pip_ScaleTable(1280, 720),
																  new Pip_ScaleTable(720, 576,
																  QuareTor.Objects.Asset.AspectRatio.AspectRatio_16_9),
																  new Pip_ScaleTable(720, 576,
																  QuareTor.Objects.Asset.AspectRatio.AspectRatio_4_3),
																  new Pip_ScaleTable(720, 480,
																  QuareTor.Objects.Asset.AspectRatio.AspectRatio_16_9),
																  new Pip_ScaleTable(720, 480,
																  QuareTor.Objects.Asset.AspectRatio.AspectRatio_4_3)
															  },
										  new Pip_ScaleTable[]{
																  new Pip_ScaleTable(720, 576,
																  QuareTor.Objects.Asset.AspectRatio.AspectRatio_16_9),
																  new Pip_ScaleTable(720, 576,
																  QuareTor.Objects.Asset.AspectRatio.AspectRatio_4_3)
															  },
										  new Pip_ScaleTable[]{
																  new Pip_ScaleTable(720, 480,
																  QuareTor.Objects.Asset.AspectRatio.AspectRatio_16_9),
																  new Pip_ScaleTable(720, 480,
																  QuareTor.Objects.Asset.AspectRatio.AspectRatio_4_3)
															  }
									  };
        }

        #endregion

        /// <summary>
        /// Runs once, before the first use of the type, and fills every static table. The Size(0,0)
        /// cells keep each row as long as the matching ScaleTable row.
        /// </summary>
        static ScaleTableInfo()
        {
            ScaleTableInfo.m_noScalingSize =
                new object[][]{
								new object[]{
												new Size(1920, 1080),
												new Size(1920, 1080),
												new Size(1024, 576),
												new Size(768, 576),
												new Size(852, 480),
												new Size(640, 480)
											},
								new object[]{
												new Size(1280, 720),
												new Size(1024, 576),
												new Size(768, 576),
												new Size(852, 480),
												new Size(640, 480)
											},
								new object[]{
												new Size(720, 576),
												new Size(720, 576)
											},
								new object[]{
												new Size(720, 480),
												new Size(720, 480)
											}
							};

            ScaleTableInfo.m_halfScalingSize =
                new object[][]{
								new object[]{
												new Size(960, 540),
												new Size(960, 540),
												new Size(512, 288),
												new Size(384, 288),
												new Size(426, 240),
												new Size(320, 240)
											},
								new object[]{
												new Size(640, 360),
												new Size(512, 288),
												new Size(384, 288),
												new Size(426, 240),
												new Size(320, 240)
											},
								new object[]{
												new Size(360, 288),
												new Size(360, 288)
											},
								new object[]{
												new Size(360, 240),
												new Size(360, 240)
											}
							};

            ScaleTableInfo.m_quarterScalingSize =
                new object[][]{
								new object[]{
												new Size(480, 270),
												new Size(480, 270),
												new Size(0, 0),
												new Size(0, 0),
												new Size(0, 0),
												new Size(0, 0)
											},
								new object[]{
												new Size(320, 180),
												new Size(0, 0),
												new Size(0, 0),
												new Size(0, 0),
												new Size(0, 0)
											},
								new object[]{
												new Size(0, 0),
												new Size(0, 0)
											},
								new object[]{
												new Size(0, 0),
												new Size(0, 0)
											}
							};

            ScaleTableInfo.m_oneAndHalfScalingSize =
                new object[][]{
								new object[]{
												new Size(0,0),
												new Size(0,0),
												new Size(1536, 864),
												new Size(1152, 864),
												new Size(1280, 720),
												new Size(960, 720)
											},
								new object[]{
												new Size(0, 0),
												new Size(0, 0),
												new Size(0, 0),
												new Size(0, 0),
												new Size(0, 0)
											},
								new object[]{
												new Size(0, 0),
												new Size(0, 0)
											},
								new object[]{
												new Size(0, 0),
												new Size(0, 0)
											}
							};

            ScaleTableInfo.m_fullScreenScalingSize =
                new object[][]{
								new object[]{
												new Size(0,0),
												new Size(0,0),
												new Size(1920,1080),
												new Size(1440, 1080),
												new Size(1920, 1080),
												new Size(1440, 1080)
											},
								new object[]{
												new Size(0,0),
												new Size(1280,720),
												new Size(960,720),
												new Size(1280,720),
												new Size(960,720)
											},
								new object[]{
												new Size(0,0),
												new Size(0,0)
											},
								new object[]{
												new Size(0,0),
												new Size(0,0)
											}
							};

            // Each entry equals the first no-scaling size of the same row: 1920x1080, 1280x720,
            // 720x576 and 720x480.
            m_priVideoScaleSize =
                new Size[]{
							  new Size(1920, 1080),
							  new Size(1280, 720),
							  new Size(720, 576),
							  new Size(720, 480),
						  };
        }

        #region properties

        /// <summary>Gets the list of all scaling table entries</summary>
        public object[] ScalingSizeList
        {
            // Returns this instance's array itself. Replacing a slot affects only this instance,
            // but changing a cell inside a size table changes it for every instance.
            get { return m_pipScalingSizeList; }
        }

        /// <summary>Returns the internal PiP scaling size table.</summary>
        public Pip_ScaleTable[][] ScaleTable
        {
            // Returns the array directly, so callers can change this instance's entries.
            get { return m_scaleTable; }
        }

        /// <summary> Returns the internal Primary scaling size table. </summary>
        public Size[] PriVideoScaleSize
        {
            // Returns the static array directly, so a change made through any instance is seen by
            // all of them.
            get { return m_priVideoScaleSize; }
        }

        #endregion

        /// <summary>
        /// Values 0 to 3 are the row indexes used by ScaleTable, PriVideoScaleSize and the rows of
        /// each size table.
        /// </summary>
        public enum PipVideoScale
        {
            Scale_1080 = 0,
            Scale_720 = 1,
            Scale_576 = 2,
            Scale_480 = 3
        }

        /// <summary>
        /// As a struct it is copied by value, so changing a copy read from ScaleTable leaves the
        /// table unchanged.
        /// </summary>
        [Serializable]
        public struct Pip_ScaleTable
        {
            public int Horizontal_Size; // Video Presentation

            public int Vertical_Size; // Video Presentation

            public QuareTor.Objects.Asset.AspectRatio Aspect_Raito; // Display Aspect Ratio

            /// <summary>
            /// Chains to the three-argument constructor with AspectRatio_Unknown.
            /// </summary>
            public Pip_ScaleTable(int horizontal, int vertical) :
                this(horizontal, vertical, QuareTor.Objects.Asset.AspectRatio.AspectRatio_Unknown)
            { }

            public Pip_ScaleTable(int horizontal, int vertical, QuareTor.Objects.Asset.AspectRatio aspect)
            {
                this.Horizontal_Size = horizontal;
                this.Vertical_Size = vertical;
                this.Aspect_Raito = aspect;
            }
        }
    }
}
