/*
 * Drives the ASBD library from a console in one straight sequence: it creates a project, imports a
 * video stream into a new clip, makes a title and movie objects for first playback and top menu,
 * and builds a play list holding the clip. It then adds a play-list command to the title's movie
 * object, saves, closes and quits. Progress comes both through the ASBD events and through a
 * ConsoleTickler passed to the import. Each result is printed by Show and the run goes on whatever
 * it is; only ASBD_Quit's result sets the exit code.
 */
using System;
using System.IO;
using QuareTor.Library.ASBD_API;

namespace QuareTor.Example
{
    /// <summary>
    /// Does the COM host's part: creates ASBD, listens to its progress, and authors a small
    /// project from the files named on the command line.
    /// usage: QuareTor.Example PROJECT_PATH VIDEO_FILE
    /// (PROJECT_PATH without the .xml extension; VIDEO_FILE an elementary video stream)
    /// </summary>
    class Program
    {
        class ConsoleTickler : IASBDTickler
        {
            public void Message(string msg) { Console.WriteLine("  tickler: {0}", msg); }
            public void Tickle(int percentage) { Console.WriteLine("  tickler: {0}%", percentage); }
            /// <summary>
            /// Always answers false, so this host never asks for the import to stop.
            /// </summary>
            public bool IsCancelled() { return false; }
        }

        /// <summary>
        /// Prints the call's name and its result, then hands the result back unchanged so a call
        /// can be wrapped inline.
        /// </summary>
        static ASBD_Error Show(string call, ASBD_Error result)
        {
            Console.WriteLine("{0} -> {1}", call, result);
            return result;
        }

        static int Main(string[] args)
        {
            // Exit code 2 marks a usage error, apart from 1 for a failed ASBD_Quit and 0 for
            // success.
            if (args.Length < 2)
            {
                Console.WriteLine("usage: QuareTor.Example PROJECT_PATH VIDEO_FILE");
                return 2;
            }
            // Relative paths resolve against the current directory, e.g. demo\proj run from
            // C:\work becomes C:\work\demo\proj.
            string projectPath = Path.GetFullPath(args[0]);
            string videoPath = Path.GetFullPath(args[1]);

            ASBD asbd = new ASBD();   // the constructor calls ASBD_Init
            asbd.BeginProgress += msg => Console.WriteLine("  progress: {0}", msg);
            asbd.UpdateProgress += pct => Console.WriteLine("  progress: {0}%", pct);
            asbd.InquireCancel += () => false;
            Show("ASBD_Init", asbd.ASBD_Init());

            // The project's name is the last part of its path, e.g. proj for C:\work\demo\proj.
            Show("ASBD_NewProject", asbd.ASBD_NewProject(projectPath,
                Path.GetFileName(projectPath), "00000001", "00000000000000000000000000000001"));

            long videoId = 0;
            Show("ASBD_Project_ImportVideo", asbd.ASBD_Project_ImportVideo(0, videoPath,
                VideoType.Movie, ref videoId, new ConsoleTickler()));
            Console.WriteLine("  video id = {0}", videoId);

            long clipId = 0;
            Show("ASBD_Project_NewClip", asbd.ASBD_Project_NewClip(0,
                ApplicationTypes.MovieApplication, ref clipId));
            Console.WriteLine("  clip id = {0}", clipId);
            Show("ASBD_Clip_AddAsset", asbd.ASBD_Clip_AddAsset(clipId, videoId));

            long titleId = 0, titleMOId = 0;
            Show("ASBD_Project_NewTitle", asbd.ASBD_Project_NewTitle(ref titleId, ref titleMOId));
            Console.WriteLine("  title id = {0}, its movie object id = {1}", titleId, titleMOId);

            // moId is reused: it first holds the first playback's movie object id, which is
            // printed before the top menu's id overwrites it.
            long firstPlaybackId = 0, topMenuId = 0, moId = 0;
            Show("ASBD_Project_GetFirstPlayback", asbd.ASBD_Project_GetFirstPlayback(ref firstPlaybackId));
            Show("ASBD_Title_NewMovieObject", asbd.ASBD_Title_NewMovieObject(firstPlaybackId, ref moId));
            Console.WriteLine("  first playback's movie object id = {0}", moId);
            Show("ASBD_Project_GetTopMenu", asbd.ASBD_Project_GetTopMenu(ref topMenuId));
            Show("ASBD_Title_NewMovieObject", asbd.ASBD_Title_NewMovieObject(topMenuId, ref moId));
            Console.WriteLine("  top menu's movie object id = {0}", moId);

            long playListId = 0, playItemId = 0, markId = 0;
            Show("ASBD_Project_NewPlayList", asbd.ASBD_Project_NewPlayList(0, ref playListId,
                ref playItemId, ref markId));
            Console.WriteLine("  play list id = {0}, play item id = {1}, mark id = {2}",
                playListId, playItemId, markId);

            // The play item returned by NewPlayList receives the clip, and the play command goes
            // to the movie object returned with the title.
            Show("ASBD_PlayList_AddClip", asbd.ASBD_PlayList_AddClip(playItemId, clipId));
            Show("ASBD_NaviCmd_NewPlayPL", asbd.ASBD_NaviCmd_NewPlayPL(titleMOId, playListId));

            Show("ASBD_Project_Save", asbd.ASBD_Project_Save(projectPath));
            Show("ASBD_Project_Close", asbd.ASBD_Project_Close());
            ASBD_Error quit = Show("ASBD_Quit", asbd.ASBD_Quit());
            return quit == ASBD_Error.Success ? 0 : 1;
        }
    }
}
