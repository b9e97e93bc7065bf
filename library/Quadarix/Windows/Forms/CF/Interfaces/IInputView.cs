namespace Quadarix.Windows.Forms.CF.Interfaces
{
    /// <summary>
    /// Useful For input dialog
    /// </summary>
    public interface IInputView:IForm
    {
        string Input { get;set;}
    }
}
