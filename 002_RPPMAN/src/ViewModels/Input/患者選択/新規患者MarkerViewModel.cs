/*
 * Provides the placeholder row that offers patient creation; it wraps no patient and uses fixed
 * display values.
 */
using System;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.ViewModels.Input.患者選択
{
    public class 新規患者MarkerViewModel : I患者ViewModel
    {
        public I患者 患者 { get => null; }
        public string ID { get => "--"; }
        public string 氏名 { get => "New Patient..."; }
        public string カナ { get => ""; }
        public DateTime 生年月日 { get => DateTime.Today; }
    }
}
