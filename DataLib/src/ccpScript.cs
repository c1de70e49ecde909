namespace DataLib
{
    /// <summary>
    /// Класс, содержащий простой скрипт ccp
    /// </summary>
    public class ccpScript : BaseObject
    {
        public string Text;

        public ccpScript()
        {
            // Default name. Callers assign a unique name when adding the script to a DataBase.
            Name = "ccpScript";
        }
    }
}
