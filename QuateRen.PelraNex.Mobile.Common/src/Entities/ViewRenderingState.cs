/*
 * Holds a flag telling whether a view is rendered, with each read and each write taken under a
 * private lock. A caller's read followed by a write is still two separate locked steps.
 */
using System;

namespace QuateRen.PelraNex.Mobile.Common.Entities
{
    public class ViewRenderingState
    {
        public ViewRenderingState()
        {
            this._isViewRenderedLock = new object();
        }
        Object _isViewRenderedLock;
        Boolean _isViewRendered;

        public bool IsViewRendered
        {
            get { lock (_isViewRenderedLock) { return _isViewRendered; } }
            set { lock (_isViewRenderedLock) { _isViewRendered = value; } }
        }
    }
}
