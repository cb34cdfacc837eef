using System;

namespace Bririvo.Mobile.GALDEVAN.Pages.Base
{
    /// <summary>
    /// Атрибут авторизации страницы для работы с пациентом.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class AuthorizePatientAttribute : Attribute
    {
        /// <summary>
        /// Разрешён демо-режим.
        /// </summary>
        public bool AllowDemoMode { get; set; }
    }
}
