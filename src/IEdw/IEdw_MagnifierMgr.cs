/*
 * Declares magnifier control. Window position changes are passed as double coordinates, with a
 * separate MagnifierWindowChangeDone call. Render mode, background mode and lights are chosen by
 * int codes. Position updates come back as Int64 pairs through OnHoopsMagnifierPosChanged.
 */
using System;
using System.Runtime.InteropServices;
namespace IEdw
{
        public interface IEdw_MagnifierMgr
        {
                void MagnifierWindowChanged(double x, double y);
                void SetRenderModeForMagnifier(int mode);
                void MagnifierWindowChangeDone();
                void SetMagnifierValue(double value);
                void StartSectionInMagnifyingWindow([MarshalAs(UnmanagedType.U1)] bool start);
                void SetMagnifierBackgroundMode(int mode);
                void InsertLight(int mode);

                event HoopsMagnifierWindowPositionChangedDelegate OnHoopsMagnifierPosChanged;

                public delegate void HoopsMagnifierWindowPositionChangedDelegate(Int64 pos_x, Int64 pos_y);
        }
}
