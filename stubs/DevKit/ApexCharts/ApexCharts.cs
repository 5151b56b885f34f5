// Stand-in for ApexCharts (Blazor-ApexCharts), which no registry serves. The chart renderer is not
// rebuilt: the options are plain property bags, and the chart lists each series' points in plain HTML.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ApexCharts;

public enum SeriesType { Line }
public enum Mode { Dark }
public enum PaletteType { Palette10 }

public class ApexChartOptions<TItem> where TItem : class
{
    public Chart Chart { get; set; }
    public PlotOptions PlotOptions { get; set; }
    public Theme Theme { get; set; }
    public List<YAxis> Yaxis { get; set; }
    public XAxis Xaxis { get; set; }
    public Tooltip Tooltip { get; set; }
}

public class Chart { public object Width { get; set; } }
public class PlotOptions { public PlotOptionsBar Bar { get; set; } }
public class PlotOptionsBar { public bool? Horizontal { get; set; } }
public class Theme { public Mode? Mode { get; set; } public PaletteType? Palette { get; set; } }
public class AxisBorder { public bool? Show { get; set; } }
public class AxisTicks { public bool? Show { get; set; } }
public class AxisLabelStyle { public string FontSize { get; set; } }
public class YAxisLabels { public AxisLabelStyle Style { get; set; } }
public class XAxisLabels { public AxisLabelStyle Style { get; set; } }
public class YAxis { public AxisBorder AxisBorder { get; set; } public AxisTicks AxisTicks { get; set; } public YAxisLabels Labels { get; set; } }
public class XAxis { public object CategoryNames { get; set; } public AxisBorder AxisBorder { get; set; } public AxisTicks AxisTicks { get; set; } public XAxisLabels Labels { get; set; } }
public class Tooltip { public bool? Enabled { get; set; } }

/// <summary>Renders its series (its child content) in a box of the given height.</summary>
public class ApexChart<TItem> : ComponentBase where TItem : class
{
    [Parameter] public object Height { get; set; }
    /// <summary>
    /// Options is never read in this stub, so its theme, axis and tooltip settings change nothing;
    /// in Blazor-ApexCharts they configure the drawn chart.
    /// </summary>
    [Parameter] public ApexChartOptions<TItem> Options { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "apex-chart");
        // In this stub, Height always becomes a CSS min-height with px appended. In
        // Blazor-ApexCharts it is the chart's own height, which ApexCharts.js also accepts as a
        // string such as "100%".
        builder.AddAttribute(2, "style", $"min-height:{Height}px");
        builder.AddContent(3, ChildContent);
        builder.CloseElement();
    }

    /// <summary>Renders the chart again with the series' current items.</summary>
    public Task UpdateSeriesAsync(bool animate = false) => InvokeAsync(StateHasChanged);
}

/// <summary>Lists its points, x → y, under its name.</summary>
public class ApexPointSeries<TItem> : ComponentBase where TItem : class
{
    [Parameter] public string Name { get; set; }
    [Parameter] public SeriesType SeriesType { get; set; }
    [Parameter] public Func<TItem, object> XValue { get; set; }
    [Parameter] public Func<TItem, decimal?> YValue { get; set; }
    [Parameter] public IEnumerable<TItem> Items { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "apex-series");
        builder.OpenElement(2, "h6");
        builder.AddContent(3, Name);
        builder.CloseElement();
        builder.OpenElement(4, "ul");
        foreach (var item in Items ?? [])
        {
            builder.OpenElement(5, "li");
            builder.AddContent(6, $"{XValue(item)} → {YValue(item)}");
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
    }
}
