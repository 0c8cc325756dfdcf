using System;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using NAudio.Wasapi;
using NAudio.Wave;
using NLog;

namespace SeldeTro.BusinessLogic
{
    public partial class ZenModeSession
    {
        private int _sessionMinutes;
        private int _breakMinutes;
        private DateTime _focusEndTime;
        private DateTime _breakEndTime;
        private int _currentMusicIndex;
        private string _selectedCategory; // Selected music category
        private bool _isZenMode;
    }
}
