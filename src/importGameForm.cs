using kkGameShare.model;

namespace kkGameShare
{
    /// <summary>
    /// 导入游戏：在后台线程运行 ImportGameTask，读到游戏资源地址时启动游戏。
    /// </summary>
    public class importGameForm : gameTaskForm
    {
        public importGameForm(GameInfo game)
            : base(game, "导入游戏", "从：" + Config.exportPath + " 导入《" + game.name + "》", "正在导入，请稍候。。。", "导入失败：")
        {
        }

        protected override string runTask()
        {
            new ImportGameTask(game).importGame();
            // resUrl stays null when the game page cannot be read; then nothing is started.
            if (game.resUrl == null)
            {
                return "《" + game.name + "》的文件已导入，但无法读取游戏页面，没有启动游戏。";
            }
            Config.runKK(game);
            return "《" + game.name + "》导入完成，游戏已启动。";
        }
    }
}
