/*
 * Declares an empty abstract base class with no members.
 */
using SQLite;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;

namespace Dratador.Mobile.Core.Model
{
    public abstract class BaseModel
    {        
    }
}
