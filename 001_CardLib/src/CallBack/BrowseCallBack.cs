/*
 * Callback whose apply receives each node that Tree.browse visits.
 */
using System;
using CardLib.Tree;

namespace CardLib.CallBack
{
    public interface BrowseCallBack
    {
        void apply(Object obj);
    }
}
