/*
 * Export window. Its runTask runs ExportGameTask on the base form's worker thread, and any
 * exception it throws is shown after the failure text.
 */
using kkGameShare.model;

namespace kkGameShare
{
    /// <summary>
    /// 导出游戏：在后台线程运行 ExportGameTask，完成后显示结果。
    /// </summary>
    public class exportGameForm : gameTaskForm
    {
        public exportGameForm(GameInfo game)
            : base(game, "导出游戏", "导出《" + game.name + "》到：" + Config.exportPath, "正在导出，请稍候。。。", "导出失败：")
        {
        }

        protected override string runTask()
        {
            new ExportGameTask(game).ExportGame();
            return "《" + game.name + "》导出完成。";
        }
    }
}
