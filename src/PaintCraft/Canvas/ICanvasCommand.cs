using PaintCraft.Tools;

namespace PaintCraft.Canvas
{
    /// <summary>
    /// Interface for a command that can be applied, undone and redone.
    /// </summary>
    public interface ICanvasCommand
    {
        /// <summary>
        /// Called before the command is executed. Last chance to preprare before undo or redo.
        /// </summary>
        void BeforeCommand();

        /// <summary>
        /// Called after the command is executed. 
        /// </summary>
        void AfterCommand();      

        /// <summary>
        /// Called on undo.
        /// </summary>
        void Undo();

        /// <summary>
        /// Called on redo.
        /// </summary>
        void Redo();
    }
}
