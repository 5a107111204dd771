/*
 * Writes NSIPS messages for receptions into per-target subfolders under the configured NSIPS
 * folder. Every send path gives a reception that lacks an NSIPS code a new one from config; a
 * first send is marked 新規 and later ones 更新. Batch sending and code attaching walk a list and
 * report progress through the caller's callbacks, setting the maximum before any value.
 */
using RPPMAN.ModelInterfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace RPPMAN.Models.Nsips
{
    public class NsipsManager : INsipsManager
    {
        private readonly IConfig config;

        public NsipsManager(IConfig config)
        {
            this.config = config;
        }

        public void Send(I受付 受付)
        {
            // When NSIPS is disabled in config, nothing is sent and no code is assigned.
            if (!config.IsNsipsEnabled)
                return;
            if (string.IsNullOrEmpty(受付.NsipsCode))
            {
                受付.NsipsCode = config.NextNsipsCode();
                Send(Nsips更新区分.新規, 受付);
            }
            else
            {
                Send(Nsips更新区分.更新, 受付);
            }
        }

        public void Send(Nsips更新区分 区分, I受付 受付)
        {
            Send(区分, 受付, config.NsipsTargets);
        }

        public void SendBatch(IEnumerable<I受付> 受付List, IEnumerable<INsipsTarget> targets, Action<int> setProgressValue, Action<int> setProgressMax)
        {
            int progress = 0;
            // Count enumerates the list once before the loop enumerates it again.
            setProgressMax(受付List.Count());
            foreach (var 受付 in 受付List)
            {
                Send(Nsips更新区分.一括送信, 受付, targets);
                ++progress;
                setProgressValue(progress);
            }
        }

        public void Send(Nsips更新区分 区分, I受付 受付, IEnumerable<INsipsTarget> targets)
        {
            // A reception without a code gets one and is first sent as 新規 to the configured
            // targets; the message with the requested 区分 is then still written to the given
            // targets.
            if (string.IsNullOrEmpty(受付.NsipsCode))
            {
                受付.NsipsCode = config.NextNsipsCode();
                Send(Nsips更新区分.新規, 受付);
            }
            var message = new NsipsMessage(config, 区分, 受付);
            var writer = new NsipsWriter(message);
            // One message and writer serve all targets. Disabled targets are skipped, and each
            // enabled one gets the same content in its own subfolder, in the configured encoding.
            foreach (var item in targets)
            {
                if (item.IsEnabled)
                {
                    var folder = Path.Combine(config.NsipsFolder, item.GetFolder());
                    writer.WriteTo(folder, config.NsipsEncoding);
                }
            }
        }

        /// <summary>
        /// Assigns codes without sending anything; receptions that already have a code keep it.
        /// </summary>
        public void AttachCodes(IEnumerable<I受付> 受付List, Action<int> setProgressValue, Action<int> setProgressMax)
        {
            int progress = 0;
            setProgressMax(受付List.Count());
            foreach (var 受付 in 受付List)
            {
                if (string.IsNullOrEmpty(受付.NsipsCode))
                {
                    受付.NsipsCode = config.NextNsipsCode();
                }
                ++progress;
                setProgressValue(progress);
            }
        }
    }
}
