// Stand-in for the non-generic Iesi.Collections.ISet of Iesi.Collections 1.x, which no served
// Iesi.Collections version holds any more. Compiled into the sample domain projects that use it;
// only the type is used there, so it adds nothing to ICollection.
using System.Collections;

namespace Iesi.Collections
{
    public interface ISet : ICollection
    {
    }
}
