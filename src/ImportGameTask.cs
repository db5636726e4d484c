using kkGameShare.model;


namespace kkGameShare
{
    /// <summary>
    /// Copies an exported game into the launcher download folder and looks up its resource URL.
    /// </summary>
    public class ImportGameTask
    {
        public GameInfo game;
        public bool isRunning = false;

        public ImportGameTask(GameInfo game)
        {
            this.game = game;
        }

        public void importGame()
        {
            if (isRunning)
            {
                return;
            }
            this.isRunning = true;
            string rid = game.rid;
            // exportPath already ends with the export base folder, set when the import list was
            // built.
            string srcPath = Config.exportPath + "//game//" + game.rid;
            string downDir = Config.def_save_dir + "\\YYGameBox\\download\\" + game.rid;
            Config.CopyDirectory(srcPath, downDir);
            // Needs network access; resUrl is null when the page cannot be read or has no runGame call.
            game.resUrl = Config.getGameResUrl(rid);
            this.isRunning = false;
        }
    }
}
