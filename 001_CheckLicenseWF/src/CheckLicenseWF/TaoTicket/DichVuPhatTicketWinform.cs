/*
 * Keeps a ticket current while running: BatDau writes one at once, then a timer rewrites it every
 * 30 seconds until Dung disposes the timer and deletes the ticket.
 */
using System;
using System.Threading;

namespace CheckLicenseWF.TaoTicket
{
    /// <summary>
    /// Ghi ticket mới ngay khi bắt đầu và lặp lại định kỳ cho đến khi dừng.
    /// </summary>
    internal sealed class DichVuPhatTicketWinform
    {
        private readonly TimeSpan chuKyCapNhat = TimeSpan.FromSeconds(30);
        private Timer boDem;
        private bool dangChay;

        public void BatDau()
        {
            if (dangChay)
            {
                return;
            }

            dangChay = true;
            // Unlike the timer's writes, an exception here reaches the caller, leaving dangChay
            // true with no timer.
            CALVEVIK.Chung.GhiTicketMoi();
            boDem = new Timer(_ =>
            {
                try { CALVEVIK.Chung.GhiTicketMoi(); } catch { }
            }, null, chuKyCapNhat, chuKyCapNhat);
        }

        public void Dung()
        {
            dangChay = false;
            try
            {
                if (boDem != null)
                {
                    boDem.Dispose();
                    boDem = null;
                }
            }
            catch { }

            // Runs even when no timer exists, so Dung alone still deletes the ticket.
            CALVEVIK.Chung.XoaTicket();
        }
    }
}
