using System;

namespace Zaltetra.Config
{
    /// <summary>
    /// Редактор интервала чисел, окончание N2.
    /// </summary>
    unsafe class IntervalEditor : ConfigEditor
    {
        /// <summary>
        /// Нижний предел диапазона возможных значений.
        /// </summary>
        long minLimit;

        /// <summary>
        /// Верхний предел диапазона возможных значений.
        /// </summary>
        long maxLimit;

        /// <summary>
        /// Формат вывода числа.
        /// </summary>
        string format;

        public IntervalEditor(long minLimit, long maxLimit)
        {
            this.minLimit = minLimit;
            this.maxLimit = maxLimit;
        }

        /// <summary>
        /// Базовый метод.
        /// Метод вызывается конфигуратором для получения информации о редакторе.
        /// Назначение - указать конфигуратору тип редактора и подготовить информацию,
        /// необходимую для дальнейшей его работы. В частности, здесь для подготовки
        /// редактора к выводу значения должна быть подготовлена строка - формат вывода.
        /// </summary>
        /// <param name="pDesc">Указатель на структуру, после заполнения которой,
        /// конфигуратор получит информацию о характере визуализации редактора.</param>
        public override void GetViewerDesc(VIEWER_DESC* pDesc)
        {
            // Type 2 tells the configurator which kind of viewer to use. The format string is
            // passed along with it.
            pDesc->Type = 2;
            // The format text is copied into the Info buffer supplied by the configurator.
            Tools.StrToWchar(this.format, pDesc->Info);
            // No short info is supplied.
            pDesc->ShortInfo = null;
        }        
    }
    
}
