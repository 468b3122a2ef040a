/*
 * Exposes a title, the owning IApplication, an array of AbstractWizard instances and a parameter
 * table.
 */
using System.Collections;

namespace MibeTo.Application.Wizard
{
    public interface IWizardeable
    {
        string GetTitle();
        IApplication Application{get;}
     
        AbstractWizard[] GetWizards();
        /// <summary>
        /// Params is a non-generic Hashtable, so its keys and values come back typed as object.
        /// </summary>
        Hashtable Params
        {
            get;
        }
    }
}
