/*
 * Defines the JSON shape of a test evaluation: TestReportDto carries the run header and a list of
 * TestResultDto entries, one per task. System.Text.Json reads and writes each property under the
 * short key in its JsonPropertyName attribute rather than under the C# name.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Stoercode.Model.Dtos;
/// <summary>
/// ReportDto für eine Testauswertung
/// </summary>
public class TestReportDto
{
    [JsonPropertyName("user")]
    public string Username { get; set; }

    [JsonPropertyName("wpid")]
    public int WartungsplanId { get; set; }

    [JsonPropertyName("objekt")]
    public string Objektbezeichnung { get; set; }

    /// <summary>
    /// The device text is written under the key "geraet", although the property is named
    /// Breadcrumb.
    /// </summary>
    [JsonPropertyName("geraet")]
    public string Breadcrumb { get; set; }

    /// <summary>
    /// Date and time are plain strings, so no date or time format is checked here.
    /// </summary>
    [JsonPropertyName("datum")]
    public string Datum { get; set; }

    [JsonPropertyName("zeit")]
    public string Uhrzeit { get; set; }

    [JsonPropertyName("kommentar")]
    public string Kommentar { get; set; }

    /// <summary>
    /// The list starts empty, so a new report with no tasks serializes "tasks" as an empty array
    /// rather than null.
    /// </summary>
    [JsonPropertyName("tasks")]
    public List<TestResultDto> Ergebnisse { get; set; } = new List<TestResultDto>();
}
/// <summary>
/// ResultDto für eine Task
/// </summary>
public class TestResultDto
{
    [JsonPropertyName("taskid")]
    public int TaskId { get; set; }

    [JsonPropertyName("titel")]
    public string Title { get; set; }

    [JsonPropertyName("desc")]
    public string Description { get; set; }

    [JsonPropertyName("soll")]
    public string Sollwert { get; set; }

    [JsonPropertyName("ist")]
    public string Istwert { get; set; }

    [JsonPropertyName("check")]
    public int Checkwert { get; set; }

    [JsonPropertyName("report")]
    public int Report { get; set; }

    [JsonPropertyName("option")]
    public string Option { get; set; }
}
