/*
 * Sends receptions to Nsips either one at a time, with or without an explicit 更新区分, or as a batch
 * to the given targets. AttachCodes and SendBatch report their progress through the setProgressMax
 * and setProgressValue callbacks.
 */
using RPPMAN.ModelInterfaces;

using System;
using System.Collections.Generic;

namespace RPPMAN.Models.Nsips
{
    public interface INsipsManager
    {
        void Send(I受付 受付);
        void Send(Nsips更新区分 区分, I受付 受付);
        void AttachCodes(IEnumerable<I受付> 受付List, Action<int> setProgressValue, Action<int> setProgressMax);
        void SendBatch(
            IEnumerable<I受付> 受付List,
            IEnumerable<INsipsTarget> targets,
            Action<int> setProgressValue, Action<int> setProgressMax);
    }
}
